// Stand-in for FMOD's Studio API handles (FMOD, FMOD.Studio): a sound is a named instance with a volume and a paused flag; no audio is played.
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

    internal class InstanceState
    {
        public string path;
        public bool paused;
    }

    internal class BusState
    {
        public string path;
        public float volume = 1f;
    }

    public struct EventInstance
    {
        internal InstanceState handle;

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
        internal BusState handle;

        // host/test hook: the bus path.
        public string Path
        {
            get { return handle?.path; }
        }

        public bool isValid()
        {
            return handle != null;
        }

        public RESULT setVolume(float volume)
        {
            if (handle == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            handle.volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            volume = handle != null ? handle.volume : 0f;
            return handle != null ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }
    }
}
