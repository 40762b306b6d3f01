/*
 * Publishes each command-line argument, written as topic=payload, as a CAP message into a fresh
 * SQLite database, then prints the stored rows. Messages go through the scoped DbContext and are
 * written by its SaveChanges.
 */
#:package Microsoft.EntityFrameworkCore.Sqlite@10.0.15
#:project ../src/Sysato.Boot.Cap.EntityFrameworkCore
#:property PublishAot=false
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Moonlit.Cap;
using Moonlit.EntityFrameworkCore;
using Sysato.Boot.Cap.EntityFrameworkCore;
using Sysato.Boot.Cap.EntityFrameworkCore.CapMessaging;
using Sysato.Boot.Cap.EntityFrameworkCore.CapMessaging.Configurations;

var services = new ServiceCollection()
    .AddDbContext<DbContext, AppDbContext>(o => o.UseSqlite("Data Source=example.db"))
    .AddScoped<IDbContextCollections, DbContextCollections>()
    .AddCapEntityFramework();
using var scope = services.BuildServiceProvider().CreateScope();
var db = scope.ServiceProvider.GetRequiredService<DbContext>();
// Dropping and recreating the database means each run lists only its own messages.
db.Database.EnsureDeleted();
db.Database.EnsureCreated();
var publisher = scope.ServiceProvider.GetRequiredService<ICapPublisher>();
foreach (var arg in args)
{
    // The limit of two keeps any later '=' signs in the payload, so a=b=c publishes b=c to topic
    // a.
    var parts = arg.Split('=', 2);
    await publisher.PublishMessageAsync(parts[0], parts[1]);
}
db.SaveChanges();
foreach (var m in db.Set<CapMessage>().FromSqlRaw("SELECT * FROM cap_message").AsNoTracking())
    Console.WriteLine($"{m.Id} {m.CreatedAt:O} {m.ExchangeName} {m.MessagePayload}");

class AppDbContext(DbContextOptions options) : DbContext(options)
{
    protected override void OnModelCreating(ModelBuilder modelBuilder) => modelBuilder.ApplyCapMessage();
}
