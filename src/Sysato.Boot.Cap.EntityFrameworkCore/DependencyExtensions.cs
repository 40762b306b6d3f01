/*
 * Registers the EF-backed publisher as the ICapPublisher, with one instance created per DI scope.
 */
using Microsoft.Extensions.DependencyInjection;
using Moonlit.Cap;

namespace Sysato.Boot.Cap.EntityFrameworkCore;

public static class DependencyExtensions
{
    public static IServiceCollection AddCapEntityFramework(this IServiceCollection services)
    {
        services.AddScoped<ICapPublisher, EntityCapMessageTopicPublisher>();
        return services;
    }
}
