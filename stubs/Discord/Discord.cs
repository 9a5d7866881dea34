// Stand-in for Discord's Game SDK (namespace Discord), not the SDK itself: the SDK needs the Discord
// client running beside it, which can't run here. It offers the calls the Discord plugin makes and
// keeps the last activity set (ActivityManager.LastActivity), so that a run can read it back.
using System;
using System.Collections.Generic;

namespace Discord
{
    public enum Result
    {
        Ok = 0,
        ServiceUnavailable = 1,
    }

    public enum CreateFlags
    {
        NoRequireDiscord = 1,
    }

    public enum ActivityType
    {
        Playing,
    }

    public class ResultException : Exception
    {
        public ResultException(Result result) : base(result.ToString())
        {
        }
    }

    public struct ActivityTimestamps
    {
        public long Start;
    }

    public struct ActivityAssets
    {
        public string LargeImage;
        public string LargeText;
        public string SmallImage;
        public string SmallText;
    }

    public struct PartySize
    {
        public int CurrentSize;
        public int MaxSize;
    }

    public struct ActivityParty
    {
        public PartySize Size;
    }

    public struct Activity
    {
        public ActivityType Type;
        public string State;
        public string Details;
        public ActivityTimestamps Timestamps;
        public ActivityAssets Assets;
        public ActivityParty Party;
    }

    public class ActivityManager
    {
        public delegate void UpdateActivityHandler(Result result);
        public delegate void ClearActivityHandler(Result result);

        /// <summary>The activity last set, null before any was set.</summary>
        public static Activity? LastActivity { get; private set; }

        private readonly Discord _discord;

        internal ActivityManager(Discord discord)
        {
            _discord = discord;
        }

        public void UpdateActivity(Activity activity, UpdateActivityHandler callback)
        {
            LastActivity = activity;
            _discord.Queue(() => callback?.Invoke(Result.Ok));
        }
    }

    public class Discord : IDisposable
    {
        private readonly List<Action> _callbacks = new List<Action>();
        private ActivityManager _activityManager;
        private bool _disposed;

        public Discord(long clientId, ulong flags)
        {
        }

        public ActivityManager GetActivityManager()
        {
            return _activityManager ??= new ActivityManager(this);
        }

        internal void Queue(Action callback)
        {
            lock (_callbacks) { _callbacks.Add(callback); }
        }

        /// <summary>Runs the results queued since the last call, as the SDK does.</summary>
        public void RunCallbacks()
        {
            if (_disposed)
            {
                throw new ResultException(Result.ServiceUnavailable);
            }
            Action[] due;
            lock (_callbacks)
            {
                due = _callbacks.ToArray();
                _callbacks.Clear();
            }
            foreach (Action callback in due)
            {
                callback();
            }
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }
}
