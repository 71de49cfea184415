// Stand-in for FMOD's Studio API handles (FMOD, FMOD.Studio): a sound is a named instance with a paused flag, a bus holds a volume; no audio is played.
namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_INVALID_HANDLE
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    // What a handle points at: an event instance's path and paused flag, or a bus's volume.
    internal class Handle
    {
        public string path;
        public bool paused;
        public float volume = 1f;
    }

    public struct EventInstance
    {
        internal Handle handle;

        // host/test hook: the event path this instance was created from.
        public string Path
        {
            get { return handle?.path; }
        }

        public bool isValid()
        {
            return handle != null && FMODUnity.RuntimeManager.instances.Contains(this);
        }

        public RESULT start()
        {
            if (!isValid())
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            UnityEngine.Engine.Output("sound: " + handle.path);
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            if (!isValid())
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            return RESULT.OK;
        }

        // The instance is freed at once (its sound is already stopped or is a one-shot).
        public RESULT release()
        {
            return FMODUnity.RuntimeManager.instances.Remove(this) ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT setPaused(bool paused)
        {
            if (!isValid())
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            handle.paused = paused;
            return RESULT.OK;
        }

        public RESULT getPaused(out bool paused)
        {
            paused = isValid() && handle.paused;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }
    }

    public struct Bus
    {
        internal Handle handle;

        public bool isValid()
        {
            return handle != null;
        }

        public RESULT setVolume(float volume)
        {
            if (!isValid())
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            handle.volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            volume = isValid() ? handle.volume : 0f;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }
    }
}
