/*
 * Plays a sound once at the world origin, loading the clip from Resources under the enum value's
 * name.
 */
using UnityEngine;

namespace GameCore.Common
{
    public enum AudioList
    {
        ActionExit,
        ShopBuy,
        MenuClick
    }

    public static class AudioManager
    {
        public static void Play(AudioList sound)
        {
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>(sound.ToString()), Vector3.zero);
        }
    }
}
