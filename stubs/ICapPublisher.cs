// Stand-in for Moonlit's ICapPublisher.
using System.Threading.Tasks;

namespace Moonlit.Cap;

public interface ICapPublisher
{
    Task PublishMessageAsync(string topicName, string message);
}
