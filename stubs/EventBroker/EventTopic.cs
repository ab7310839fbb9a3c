// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    public enum PublicationScope { Global, WorkItem, Descendants }

    /// <summary>A named topic; Fire calls every subscribed handler.</summary>
    public class EventTopic
    {
        public event EventHandler Fired;

        public void Fire(object sender, EventArgs e, WorkItem workItem, PublicationScope scope)
        {
            if (Fired != null) Fired(sender, e);
        }
    }

    /// <summary>The topics of a work-item tree; reading a name creates its topic.</summary>
    public class EventTopicCollection
    {
        private readonly Dictionary<string, EventTopic> topics = new Dictionary<string, EventTopic>();

        public bool Contains(string topicName)
        {
            return topics.ContainsKey(topicName);
        }

        public EventTopic this[string topicName]
        {
            get
            {
                EventTopic topic;
                if (!topics.TryGetValue(topicName, out topic)) topics.Add(topicName, topic = new EventTopic());
                return topic;
            }
        }
    }
}
