/*
 * Implements ICapPublisher by turning each topic and message into a CapMessage and queuing it
 * through the base class.
 */
using System.Threading.Tasks;
using Sysato.Boot.Cap.EntityFrameworkCore.CapMessaging;
using Moonlit.Cap;
using Moonlit.EntityFrameworkCore;

namespace Sysato.Boot.Cap.EntityFrameworkCore;

public class EntityCapMessageTopicPublisher : EntityCapMessagePublisherBase, ICapPublisher
{
    public EntityCapMessageTopicPublisher(IDbContextCollections dbContextCollections) 
        : base(dbContextCollections)
    {
    }

    public Task PublishMessageAsync(string topicName, string message)
    {
        // Create takes the payload first, so message becomes MessagePayload and topicName becomes
        // ExchangeName.
        return SendMessageAsync(CapMessage.Create(message, topicName));
    }
}
