/*
 * Returns a fixed drive number, so the derived machine key never changes.
 */
using Logic.Features.Licensing.Brinetro;

namespace Logic.Features.Licensing;

public class SystemDriveInfoMock : ISystemDriveInfo
{
    public string GetSystemDriveNumber()
    {
        return "X123X456";
    }
}
