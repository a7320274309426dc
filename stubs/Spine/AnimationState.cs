// Stand-in for the Spine runtime (namespace Spine, Esoteric Software's skeletal animation):
// AnimationState playing named animations on tracks for their durations, with Start, Event, Complete and End;
// Skeleton with skin, attachments and flip. Only what the game's scripts call, written from those calls.
using System;
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    /// <summary>A named animation: how long one play lasts and the events it fires on the way.</summary>
    public class Animation
    {
        public readonly string name;
        public readonly float duration;
        internal readonly EventData[] events;
        internal readonly float[] eventTimes;

        public Animation(string name, float duration, params (string name, float time)[] events)
        {
            this.name = name;
            this.duration = duration;
            this.events = new EventData[events.Length];
            eventTimes = new float[events.Length];
            for (int i = 0; i < events.Length; i++)
            {
                this.events[i] = new EventData(events[i].name);
                eventTimes[i] = events[i].time;
            }
        }
    }

    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; }
        public string name { get { return Name; } }
    }

    public class Event
    {
        public Event(EventData data, float time) { Data = data; Time = time; }
        public EventData Data { get; }
        public EventData data { get { return Data; } }
        public float Time { get; }
    }

    /// <summary>One play of an animation on a track.</summary>
    public class TrackEntry
    {
        public Animation animation { get; internal set; }
        public bool loop { get; internal set; }
        public int trackIndex { get; internal set; }
        /// <summary>Seconds since the entry started.</summary>
        public float time { get; internal set; }
        internal float startAt; // on the track's clock
        internal bool started, ended, completed;
    }

    public class AnimationState
    {
        const float Eps = 1e-4f;

        sealed class Track
        {
            public float clock;
            public TrackEntry current;
            public readonly List<TrackEntry> queue = new List<TrackEntry>();
        }

        readonly Dictionary<int, Track> tracks = new Dictionary<int, Track>();
        readonly Func<string, Animation> findAnimation;
        internal readonly object owner;

        /// <summary>An entry starts.</summary>
        public event TrackEntryDelegate Start;
        /// <summary>A non-looping entry plays to its end (it stays on the track until replaced).</summary>
        public event TrackEntryDelegate Complete;
        /// <summary>An entry is replaced (once per entry).</summary>
        public event TrackEntryDelegate End;
        /// <summary>An animation's event is reached (on each loop).</summary>
        public event TrackEntryEventDelegate Event;

        /// <param name="findAnimation">The animation for a name (null: unknown, lasts 1 s).</param>
        public AnimationState(Func<string, Animation> findAnimation = null, object owner = null)
        {
            this.findAnimation = findAnimation;
            this.owner = owner;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            Track tr;
            return tracks.TryGetValue(trackIndex, out tr) ? tr.current : null;
        }

        /// <summary>Plays the animation now, dropping what was queued on the track.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Track tr = GetTrack(trackIndex);
            tr.queue.Clear();
            TrackEntry e = NewEntry(trackIndex, animationName, loop);
            e.startAt = tr.clock;
            SetCurrent(tr, e);
            return e;
        }

        /// <summary>Queues the animation: delay &gt; 0, that long after the previous entry starts;
        /// delay &lt;= 0, when the previous entry ends plus delay; nothing before it, after the delay.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Track tr = GetTrack(trackIndex);
            TrackEntry e = NewEntry(trackIndex, animationName, loop);
            TrackEntry previous = tr.queue.Count > 0 ? tr.queue[tr.queue.Count - 1] : tr.current;
            if (previous == null)
            {
                e.startAt = tr.clock + Math.Max(0f, delay);
                if (delay <= 0f)
                {
                    SetCurrent(tr, e);
                    return e;
                }
            }
            else e.startAt = previous.startAt + Math.Max(0f, delay > 0f ? delay : previous.animation.duration + delay);
            tr.queue.Add(e);
            return e;
        }

        /// <summary>Advances every track by delta seconds, firing events, ends and starts on the way.</summary>
        public void Update(float delta)
        {
            foreach (Track tr in new List<Track>(tracks.Values))
            {
                tr.clock += delta;
                for (int guard = 0; guard < 100; guard++)
                {
                    TrackEntry next = tr.queue.Count > 0 ? tr.queue[0] : null;
                    bool due = next != null && next.startAt <= tr.clock;
                    if (tr.current != null) Advance(tr, tr.current, due ? next.startAt : tr.clock);
                    if (!due) break;
                    if (tr.queue.Count == 0 || tr.queue[0] != next) continue; // a handler changed the track
                    tr.queue.RemoveAt(0);
                    SetCurrent(tr, next);
                }
            }
        }

        Track GetTrack(int index)
        {
            Track tr;
            if (!tracks.TryGetValue(index, out tr)) tracks[index] = tr = new Track();
            return tr;
        }

        TrackEntry NewEntry(int trackIndex, string name, bool loop)
        {
            Animation a = findAnimation == null ? null : findAnimation(name);
            // An unknown name gets a one-second animation here; the Spine runtime's SetAnimation
            // and AddAnimation throw ArgumentException instead.
            return new TrackEntry { animation = a ?? new Animation(name, 1f), loop = loop, trackIndex = trackIndex };
        }

        void SetCurrent(Track tr, TrackEntry e)
        {
            TrackEntry old = tr.current;
            tr.current = e;
            if (old != null && old.started && !old.ended)
            {
                old.ended = true;
                if (End != null) End(old);
            }
            if (tr.current == e && !e.started)
            {
                e.started = true;
                if (Start != null) Start(e);
            }
        }

        // Plays the entry up to the track time 'until'.
        void Advance(Track tr, TrackEntry e, float until)
        {
            float from = e.time, to = until - e.startAt;
            if (to <= from) return;
            e.time = to;
            Animation a = e.animation;
            float d = a.duration;
            if (a.events.Length > 0 && d > Eps && !e.completed)
            {
                // event times in [from, to); a non-looping entry that reaches its end includes its end
                for (int cycle = (int)(from / d); cycle * d < to && (e.loop || cycle == 0); cycle++)
                    for (int i = 0; i < a.events.Length; i++)
                    {
                        float t = cycle * d + a.eventTimes[i];
                        if (t < from || !(t < to || (!e.loop && to >= d - Eps))) continue;
                        if (Event != null) Event(e, new Spine.Event(a.events[i], a.eventTimes[i]));
                        if (tr.current != e) return; // a handler replaced the entry
                    }
            }
            // Complete fires only once and only for non-looping entries here; the Spine runtime
            // also fires it at the end of every loop.
            if (!e.loop && !e.completed && to >= d - Eps)
            {
                e.completed = true;
                if (Complete != null) Complete(e);
            }
        }
    }

    public class Skin
    {
        public Skin(string name) { this.name = name; }
        public readonly string name;
    }

    public class Skeleton
    {
        /// <summary>Slot name to the attachment shown in it.</summary>
        public readonly Dictionary<string, string> Attachments = new Dictionary<string, string>();

        public Skin skin { get; private set; } = new Skin("default");
        public bool FlipX { get; set; }
        public bool flipX { get { return FlipX; } set { FlipX = value; } }

        /// <summary>
        /// Any name is accepted and gives a fresh skin; the Spine runtime throws when the skeleton
        /// data has no skin of that name.
        /// </summary>
        public void SetSkin(string skinName) { skin = new Skin(skinName); }

        /// <summary>Shows the attachment in the slot; null empties the slot.</summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            // Slot and attachment names are not checked here; the Spine runtime throws when either
            // is not found.
            if (attachmentName == null) Attachments.Remove(slotName);
            else Attachments[slotName] = attachmentName;
        }
    }
}
