/*
 * Returns the volume serial number, as reported by WMI's Win32_LogicalDisk, of the drive the entry
 * assembly runs from, trimmed, or an empty string when no disk matches.
 */
using System.IO;
using System.Management;
using System.Reflection;
using Logic.Features.Licensing.Brinetro;

namespace Pellato.Wpf.Implementations;

public class SystemDriveInfo : ISystemDriveInfo
{
    public string GetSystemDriveNumber()
    {
        string? volumeSerialNumber = null;

        FileInfo fileInfo = new FileInfo(Assembly.GetEntryAssembly().Location);
        string folderRoot = fileInfo.Directory.Root.ToString();

        //Get client hardware info
        ManagementClass mClass = new ManagementClass("Win32_LogicalDisk");

        foreach (ManagementObject queryObj in mClass.GetInstances())
        {
            string deviceId = global::System.Convert.ToString(queryObj["DeviceId"]);
            // Matches by prefix: a root of "C:\" starts with the device ID "C:".
            if (folderRoot.StartsWith(deviceId))
            {
                volumeSerialNumber = global::System.Convert.ToString(queryObj["VolumeSerialNumber"]);
                break;
            }
        }

        return volumeSerialNumber?.Trim() ?? "";
    }
}
