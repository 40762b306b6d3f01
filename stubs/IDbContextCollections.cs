// Stand-in for Moonlit's IDbContextCollections.
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Moonlit.EntityFrameworkCore;

public interface IDbContextCollections
{
    IEnumerable<DbContext> GetAll();
}
