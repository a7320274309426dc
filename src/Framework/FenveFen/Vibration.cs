using UnityEngine;

public static class Vibration
{
    #region Methods
    /// <summary>
    /// Vibrates when vibration is enabled (the device vibrates for its own fixed time, not ms).
    /// </summary>
    public static void Vibrate(long ms)
    {
        if (GameSettings.IsVibroEnabled())
        {
            Handheld.Vibrate();
        }
    }
    #endregion
}
