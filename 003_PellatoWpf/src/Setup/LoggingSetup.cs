using Logic.Features.Settings;
using Logic.Helpers;

using Microsoft.Extensions.Logging;

using NLog.Config;
using NLog.Extensions.Logging;
using NLog.Targets;

using System.IO;

namespace Pellato.Wpf.Setup;

/// <summary>
/// Registers the logger factory in DI. The startup logger exists before the settings are loaded;
/// the real logger replaces it and writes daily files under the settings' LogsPath.
/// </summary>
public static class LoggingSetup
{
	private const string _layout = "${longdate}|${level:uppercase=true}|${logger}|${message}${onexception:${newline}${exception:format=tostring}}";

	public static void SetupStartupLogger()
	{
		var config = new LoggingConfiguration();
		config.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Fatal, new DebuggerTarget("debugger") { Layout = _layout });

		RegisterFactory(config);
	}

	public static void SetupRealLogger(IAppSettings settings)
	{
		var config = new LoggingConfiguration();
		config.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Fatal, new DebuggerTarget("debugger") { Layout = _layout });
		config.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, new FileTarget("file")
		{
			FileName = Path.Combine(settings.LogsPath.Value, "${shortdate}.log"),
			Layout = _layout,
		});

		RegisterFactory(config);
	}

	private static void RegisterFactory(LoggingConfiguration config)
	{
		var loggerFactory = LoggerFactory.Create(builder =>
		{
			builder.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace);
			builder.AddNLog(config);
		});
		DI.RegisterLogger(loggerFactory);
	}
}
