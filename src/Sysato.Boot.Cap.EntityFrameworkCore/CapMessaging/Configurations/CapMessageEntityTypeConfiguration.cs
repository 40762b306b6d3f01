/*
 * Maps CapMessage onto a table whose name is given to the constructor, and gives each property a
 * snake_case column name. EF Core calls Configure while it builds the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sysato.Boot.Cap.EntityFrameworkCore.CapMessaging.Configurations;


public class CapMessageEntityTypeConfiguration : IEntityTypeConfiguration<CapMessage>
{
    private readonly string _tableName;

    public CapMessageEntityTypeConfiguration(string tableName)
    {
        _tableName = tableName;
    }

    public void Configure(EntityTypeBuilder<CapMessage> builder)
    {
        // The name usually comes from ApplyCapMessage, which defaults it to cap_message.
        builder.ToTable(_tableName);

        builder.Property(x => x.Id)
            .HasColumnName("id");

        builder.Property(x => x.CreatedAt)
            .HasColumnName("created_at");

        builder.Property(x => x.ExchangeName)
            .HasColumnName("exchange_name");

        builder.Property(x => x.MessagePayload)
            .HasColumnName("message_payload");
    }
}
