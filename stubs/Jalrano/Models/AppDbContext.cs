// Stand-in for the maker's unpublished framework (Jalrano): the base of the program's DbContext.
using Microsoft.EntityFrameworkCore;

namespace Jalrano.Models;

public class AppDbContext<T> : DbContext where T : DbContext
{
    public AppDbContext(DbContextOptions<T> options) : base(options)
    {
    }
}
