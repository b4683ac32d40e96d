using System;
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;

namespace Logic.Helpers;

/// <summary>
/// Dependency injection class that holds various singleton, factories and logger registrations
/// </summary>
public static class DI
{
    private static readonly ConcurrentDictionary<Type, object> _services = new();
    private static ILoggerFactory? _loggerFactory = null;

    /// <summary>
    /// Resolves any registered TAbstraction
    /// </summary>
    /// <typeparam name="TAbstraction">Abstraction type</typeparam>
    /// <returns>Implementation of the given abstraction</returns>
    /// <exception cref="Exception">In case the service hasn't been registered</exception>
    /// <exception cref="Exception">In case the registered object cannot be cast to correct type</exception>
    /// <exception cref="Exception">In case the registered object is null</exception>
    public static TAbstraction Resolve<TAbstraction>() where TAbstraction : class
    {
        // An unregistered type throws rather than returning null.
        if (!_services.ContainsKey(typeof(TAbstraction)))
        {
            throw new Exception($"Service of type {typeof(TAbstraction)} hasn't been registered");
        }

        if (_services[typeof(TAbstraction)] is not TAbstraction service)
        {
            throw new Exception($"The implementation of type {_services[typeof(TAbstraction)]?.GetType()} couldn't be cast to type {typeof(TAbstraction)} or is null");
        }

        return service;
    }

    /// <summary>
    /// Registers specific implementation of singleton with a given abstraction
    /// </summary>
    /// <param name="implementation">Implementation of the singleton</param>
    /// <typeparam name="TAbstraction">Abstraction type</typeparam>
    public static void RegisterSingleton<TAbstraction>(TAbstraction implementation) where TAbstraction : class
    {
        // Registering the same abstraction again replaces the earlier instance.
        _services.AddOrUpdate(typeof(TAbstraction), implementation, (key, existing) => implementation);
    }

    /// <summary>
    /// Registers specific abstraction and it's implementation as a singleton
    /// </summary>
    /// <typeparam name="TAbstraction">Abstraction type</typeparam>
    /// <typeparam name="TImplementation">Implementation type</typeparam>
    public static void RegisterSingleton<TAbstraction, TImplementation>() 
        where TAbstraction : class
        where TImplementation : class, TAbstraction, new()
    {
        // The instance is created at registration, not on first Resolve, and is shared by every
        // caller.
        var implementation = new TImplementation();
        _services.AddOrUpdate(typeof(TAbstraction), implementation, (key, existing) => implementation);
    }

    /// <summary>
    /// Registers specific logger factory
    /// </summary>
    /// <param name="loggerFactory">Logger factory</param>
    public static void RegisterLogger(ILoggerFactory loggerFactory)
    {
        // A later call replaces the factory. Loggers already created keep the old one.
        _loggerFactory = loggerFactory;
    }

    /// <summary>
    /// Get registered logger (<see cref="DI.RegisterLogger"/>)
    /// </summary>
    /// <typeparam name="T">Generic logger type</typeparam>
    /// <returns>Returns registered logger</returns>
    /// <exception cref="Exception">In case there is no logger factory present</exception>
    public static ILogger<T> GetLogger<T>()
    {
        EnsureLoggerFactoryIsRegistered();
        return _loggerFactory!.CreateLogger<T>();
    }

    /// <summary>
    /// Get non-generic factory
    /// </summary>
    /// <param name="type">Type that the logger category will be set to</param>
    /// <returns>Returns registered logger</returns>
    /// <exception cref="Exception">In case there is no logger factory present</exception>
    public static ILogger GetLogger(Type type)
    {
        EnsureLoggerFactoryIsRegistered();
        return _loggerFactory!.CreateLogger(type);
    }

    /// <summary>
    /// Get logger factory
    /// </summary>
    /// <returns>Registered logger factory (<see cref="DI.RegisterLogger"/>)</returns>
    /// <exception cref="Exception">In case there is no logger factory present</exception>
    public static ILoggerFactory GetLoggerFactory()
    {
        EnsureLoggerFactoryIsRegistered();
        return _loggerFactory!;
    }

    private static void EnsureLoggerFactoryIsRegistered()
    {
        if (_loggerFactory == null)
        {
            throw new Exception($"{typeof(ILoggerFactory)} hasn't been registered or is null");
        }
    }
}
