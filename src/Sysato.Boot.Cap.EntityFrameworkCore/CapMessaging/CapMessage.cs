/*
 * Holds one outgoing message row with its text, target topic and creation time. Create fills those
 * three fields and leaves Id at its default.
 */
using System;

namespace Sysato.Boot.Cap.EntityFrameworkCore.CapMessaging;


public class CapMessage
{
    public long Id { get; set; }

    /// <summary>
    /// 消息内容
    /// </summary>
    public string? MessagePayload { get; set; }

    /// <summary>
    /// 主题名
    /// </summary>
    public string ExchangeName { get; set; } = null!;

    public DateTime CreatedAt { get; set; }

    /// <summary>
    /// CreatedAt takes local time from DateTime.Now, not UTC.
    /// </summary>
    public static CapMessage Create(string messagePayload, string exchangeName)
    {
        return new CapMessage
        {
            CreatedAt = DateTime.Now,
            MessagePayload = messagePayload,
            ExchangeName = exchangeName
        };
    }
}
