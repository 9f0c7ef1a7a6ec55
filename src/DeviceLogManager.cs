using UnityEngine;

/// <summary>
/// 디바이스 로그 매니저
/// </summary>
public class DeviceLogManager : Singleton<DeviceLogManager>
{
    /// <summary>
    /// Log does nothing; every message passed here is discarded.
    /// </summary>
    public static void Log(string message)
    {
    }
}
