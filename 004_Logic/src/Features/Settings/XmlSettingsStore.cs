/*
 * Persists settings to a single XML file: one root element holding one setting element per key,
 * with type, encryption flag, optional description, enum options and a value element. The parsed
 * root is cached after the first successful load and replaced after each successful save, so later
 * loads read the cache, not the file. A static lock serializes file reads and writes across
 * instances, and errors are logged and returned as failed results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using FluentResults;
using Logic.Extensions;
using Microsoft.Extensions.Logging;

namespace Logic.Features.Settings;

public class XmlSettingsStore(string xmlFilePath, ILogger<XmlSettingsStore> logger) : ISettingsStore
{
    private readonly string _xmlFilePath = xmlFilePath;
    private readonly ILogger<XmlSettingsStore> _logger = logger;

    /// <summary>
    /// Cached document; null until the first load or save succeeds.
    /// </summary>
    private XElement? _root;

    public Result Load(List<IAppSetting> settings)
    {
        // Only the first load reads the file, so later edits made to the file outside this
        // instance are not seen.
        if (_root == null)
        {
            try
            {
                lock (_locker)
                {
                    // A missing or empty file throws here, and the load fails before any setting
                    // is changed.
                    _root = XElement.Load(_xmlFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to load XML root");

                return Result.Fail(new Error("Failed to load XML root").CausedBy(ex));
            }
        }

        foreach (var setting in settings)
        {
            // Finds the setting by key anywhere under the root; if names repeat, the first match
            // wins.
            var element = _root.XPathSelectElement("descendant::setting[@name='" + setting.Key + "']");
            var value = element is null
                ? null
                : element.XPathSelectElement("descendant::value")?.Value;

            // A missing setting or value element passes null, which leaves the setting at the type
            // default.
            setting.Load(value);
        }

        return Result.Ok();
    }

    /// <summary>
    /// Rebuilds the whole document from the given list, so settings that are not in the list
    /// disappear from the file.
    /// </summary>
    public Result Save(List<IAppSetting> settings)
    {
        var creationResult = EnsureSettingsFileExists(_xmlFilePath);

        if (creationResult.IsFailed)
        {
            return creationResult;
        }

        // The document is built outside the lock; only the file write is locked.
        var root = CreateXmlRoot(settings);

        try
        {
            lock (_locker)
            {
                root.Save(_xmlFilePath);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(
                ex,
                "Failed to save the XML settings element to a file, file path: {SettingsXmlFilePath}",
                _xmlFilePath);

            return Result.Fail(new Error("Failed to save the XML settings element to a file").CausedBy(ex));
        }

        // The cache is replaced only after a successful write, which keeps it in step with the
        // file.
        _root = root;

        return Result.Ok();
    }

    private XElement CreateXmlRoot(List<IAppSetting> settings)
    {
        var root = new XElement("root");

        foreach (var setting in settings)
        {
            var settingElement = new XElement("setting");
            settingElement.Add(new XAttribute("name", setting.Key));
            // The type attribute holds the full type name from Type.ToString, e.g. System.Int32.
            settingElement.Add(new XAttribute("type", setting.ValueType));
            settingElement.Add(new XAttribute("encrypted", setting.IsEncrypted));

            if (!string.IsNullOrEmpty(setting.Description))
            {
                settingElement.Add(new XAttribute("description", setting.Description));
            }

            // Encrypt or serialize the value
            var resultText = setting.SaveAndSerialize();

            if (resultText.IsFailed)
            {
                _logger.LogError(
                    "An error occured during encryption or serialization: {ErrorDetails}", resultText.GetErrorSummary());
            }

            // A value that fails to serialize or encrypt is logged and written as empty text; it
            // does not fail the save.
            var storedValue = resultText.IsSuccess ? resultText.Value : string.Empty;

            if (setting.ValueType.IsEnum)
            {
                var optionsElement = new XElement("options");

                foreach (var item in Enum.GetValues(setting.ValueType))
                {
                    // Each option's text is the member name, so the allowed values sit next to the
                    // stored one.
                    optionsElement.Add(new XElement("option", item));
                }

                settingElement.Add(optionsElement);
            }

            settingElement.Add(new XElement("value", storedValue));
            root.Add(settingElement);
        }

        return root;
    }

    /// <summary>
    /// Returns ok at once when the file exists; otherwise it creates missing directories and an
    /// empty file.
    /// </summary>
    private Result EnsureSettingsFileExists(string settingsXmlFilePath)
    {
        if (File.Exists(settingsXmlFilePath))
        {
            return Result.Ok();
        }

        try
        {
            var dir = Path.GetDirectoryName(settingsXmlFilePath);

            // Path.GetDirectoryName returns null for a root path such as C:\.
            if (dir == null)
            {
                _logger.LogError("Failed to find the XML file directory, file path: {SettingsXmlFilePath}", settingsXmlFilePath);
                return Result.Fail("Failed to find the XML file directory");
            }

            // A bare file name has an empty directory, which is the working directory.
            if (dir.Length > 0)
            {
                Directory.CreateDirectory(dir);
            }
            // Closing the handle at once frees the file for the save that follows.
            File.Create(settingsXmlFilePath).Close();
            return Result.Ok();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to create the settings XML file: {SettingsXmlFilePath}", settingsXmlFilePath);
            return Result.Fail(new Error("Failed to create the settings XML file").CausedBy(ex));
        }
    }

    /// <summary>
    /// Static, so every instance shares it even when their file paths differ.
    /// </summary>
    private static readonly object _locker = new();
}
