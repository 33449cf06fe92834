/*
 * Picks a device quality tier at Start from graphics memory in megabytes and applies a Unity
 * quality level. 512 or less is Low and uses level 0, up to 1024 is Medium, and anything above is
 * HighEnd; both of those use level 3. For example, 768 MB gives Medium and level 3.
 */
using UnityEngine;

public class QualitySettingsInGame : MonoBehaviour
{
    void Start()
    {
        if (SystemInfo.graphicsMemorySize <= 512)
        {
            StaticVariables.mDeviceQuality = eDEVICEQUALITY.Low;
        }
        else if (SystemInfo.graphicsMemorySize <= 1024)
        {
            StaticVariables.mDeviceQuality = eDEVICEQUALITY.Medium;
        }
        else
        {
            StaticVariables.mDeviceQuality = eDEVICEQUALITY.HighEnd;
        }
        SetQualitySettings();
    }

    void SetQualitySettings()
    {
        switch (StaticVariables.mDeviceQuality)
        {
            case eDEVICEQUALITY.Low:
                QualitySettings.SetQualityLevel(0);
                break;

            case eDEVICEQUALITY.Medium:
                QualitySettings.SetQualityLevel(3);
                break;

            case eDEVICEQUALITY.HighEnd:
                QualitySettings.SetQualityLevel(3);
                break;

        }
    }
}
