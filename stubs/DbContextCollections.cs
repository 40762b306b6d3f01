// Stand-in for Moonlit's IDbContextCollections implementation: the DbContexts registered in the current DI scope.
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Moonlit.EntityFrameworkCore;

public class DbContextCollections : IDbContextCollections
{
    private readonly IEnumerable<DbContext> _dbContexts;

    public DbContextCollections(IEnumerable<DbContext> dbContexts)
    {
        _dbContexts = dbContexts;
    }

    public IEnumerable<DbContext> GetAll() => _dbContexts;
}
