using System.Linq;
using System.Threading.Tasks;
using Sysato.Boot.Cap.EntityFrameworkCore.CapMessaging;
using Microsoft.EntityFrameworkCore;
using Moonlit;
using Moonlit.EntityFrameworkCore;

namespace Sysato.Boot.Cap.EntityFrameworkCore;

public abstract class EntityCapMessagePublisherBase
{
    private IDbContextCollections _dbContext;

    protected EntityCapMessagePublisherBase(IDbContextCollections dbContext)
    {
        _dbContext = dbContext;
    }

    protected void SendMessage(CapMessage entry)
    {
        GetDbContext().Set<CapMessage>().Add(entry);
    }

    private DbContext GetDbContext()
    {
        return _dbContext.GetAll().FirstOrDefault() ?? throw new MoonlitFaultException("当前请求中没有有效的DbContext");
    }

    protected Task SendMessageAsync(CapMessage entry)
    {
        GetDbContext().Set<CapMessage>().Add(entry);
        return Task.CompletedTask;
    }
}
