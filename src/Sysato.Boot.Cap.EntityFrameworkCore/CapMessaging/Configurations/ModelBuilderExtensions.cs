/*
 * Lets a model builder register the CAP message table under cap_message, unless a different name
 * is passed.
 */
using Microsoft.EntityFrameworkCore;


namespace Sysato.Boot.Cap.EntityFrameworkCore.CapMessaging.Configurations;


public static class ModelBuilderExtensions
{
    /// <summary>
    /// 迁移并使用CAP消息队列消息类，
    /// </summary>
    public static void ApplyCapMessage(this ModelBuilder modelBuilder, string tableName = "cap_message")
    {
        modelBuilder.ApplyConfiguration(new CapMessageEntityTypeConfiguration(tableName));
    }
}
