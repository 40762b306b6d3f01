/*
 * Checks two things: messages published through ICapPublisher land in the cap_message table once
 * the scoped DbContext is saved, and publishing with no DbContext registered raises
 * MoonlitFaultException. Each test builds its own service scope, and the first test shares one
 * open in-memory SQLite connection between the context and a raw SQL check.
 */
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Moonlit;
using Moonlit.Cap;
using Moonlit.EntityFrameworkCore;
using Sysato.Boot.Cap.EntityFrameworkCore;
using Sysato.Boot.Cap.EntityFrameworkCore.CapMessaging.Configurations;
using Xunit;

namespace Tests;

public class PublisherTests
{
    private class AppDbContext(DbContextOptions options) : DbContext(options)
    {
        protected override void OnModelCreating(ModelBuilder modelBuilder) => modelBuilder.ApplyCapMessage();
    }

    private static IServiceScope CreateScope(SqliteConnection connection)
    {
        var services = new ServiceCollection()
            .AddScoped<IDbContextCollections, DbContextCollections>()
            .AddCapEntityFramework();
        // A null connection leaves DbContext unregistered, so the scope has no context for the
        // publisher.
        if (connection != null)
            services.AddDbContext<DbContext, AppDbContext>(o => o.UseSqlite(connection));
        return services.BuildServiceProvider().CreateScope();
    }

    [Fact]
    public async Task PublishedMessagesAreSavedWithTheContext()
    {
        using var connection = new SqliteConnection("Data Source=:memory:");
        // An in-memory SQLite database lives only while its connection stays open, so it is opened
        // before EnsureCreated and kept open for the raw query.
        connection.Open();
        using var scope = CreateScope(connection);
        var db = scope.ServiceProvider.GetRequiredService<DbContext>();
        db.Database.EnsureCreated();
        var publisher = scope.ServiceProvider.GetRequiredService<ICapPublisher>();

        await publisher.PublishMessageAsync("orders.created", "{\"id\":1}");
        await publisher.PublishMessageAsync("users.renamed", "ann");
        db.SaveChanges();

        var command = connection.CreateCommand();
        // The created_at comparison yields 1 for a value that sorts after '2000', which confirms a
        // timestamp was set without pinning its exact value.
        command.CommandText = "SELECT group_concat(id || ' ' || exchange_name || ' ' || message_payload || ' ' || (created_at > '2000'), '|') FROM cap_message";
        Assert.Equal("1 orders.created {\"id\":1} 1|2 users.renamed ann 1", command.ExecuteScalar());
    }

    [Fact]
    public async Task PublishingWithoutDbContextThrows()
    {
        using var scope = CreateScope(null);
        var publisher = scope.ServiceProvider.GetRequiredService<ICapPublisher>();

        await Assert.ThrowsAsync<MoonlitFaultException>(() => publisher.PublishMessageAsync("orders.created", "x"));
    }
}
