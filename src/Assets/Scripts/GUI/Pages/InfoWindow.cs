/*
 * Info window that, once set up, switches all attached objects back on through
 * ToggleActiveAttachedObject whenever the window is closed.
 */
using SmartLocalization;
using UnityEngine;

public class InfoWindow : CanvasWindow
{
    protected override bool InitializeWindow()
    {
        WindowClosed+=   () =>
                {
                    ToggleActiveAttachedObject.SetEnableAttachedObjects(true);
                };

        return true;
    }

    protected override void UpdateWindow()
    {
    }
}
