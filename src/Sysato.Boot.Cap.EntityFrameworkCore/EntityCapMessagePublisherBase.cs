/*
 * Publishes a message by adding a CapMessage entity to the first DbContext in the collection, not
 * by sending it straight away. The row is written only when that context is saved, along with the
 * caller's other changes.
 */
using System.Linq;
using System.Threading.Tasks;
using Sysato.Boot.Cap.EntityFrameworkCore.CapMessaging;
using Microsoft.EntityFrameworkCore;
using Moonlit;
using Moonlit.EntityFrameworkCore;

namespace Sysato.Boot.Cap.EntityFrameworkCore;

public abstract class EntityCapMessagePublisherBase
{
    private IDbContextCollections _dbContextCollections;

    protected EntityCapMessagePublisherBase(IDbContextCollections dbContextCollections)
    {
        _dbContextCollections = dbContextCollections;
    }

    protected void SendMessage(CapMessage entry)
    {
        GetDbContext().Set<CapMessage>().Add(entry);
    }

    private DbContext GetDbContext()
    {
        // If there is no context, this throws a MoonlitFaultException. If there are several, only
        // the first one gets the message.
        return _dbContextCollections.GetAll().FirstOrDefault() ?? throw new MoonlitFaultException("当前请求中没有有效的DbContext");
    }

    protected Task SendMessageAsync(CapMessage entry)
    {
        GetDbContext().Set<CapMessage>().Add(entry);
        return Task.CompletedTask;
    }
}
