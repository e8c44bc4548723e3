/*
 * Routes named events between game objects through one shared instance. Broadcast listeners sit in
 * m_listenerTable as an ordered list per event name and run in registration order until one
 * returns true. Targeted listeners sit in m_objectListenerTable, with one callback per receiver
 * object per event. Events fire at once through TriggerEvent, or QueueEvent stores them in
 * m_eventQueue until the next Update call drains it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BRATEVELEventManager
{
	#region private members

    /// <summary>
    /// Pairs an event name with its payload so a queued event can be replayed later through the
    /// broadcast TriggerEvent.
    /// </summary>
    private class XMEvent
    {
        public string name;
        public object data;

        private XMEvent() { }

        public XMEvent(string name, object data)
        {
            this.name = name;
            this.data = data;
        }
    }
	
	private BRATEVELEventManager()
	{}
	
	//Dictionary between event name and its list of listener functions
	private Hashtable m_listenerTable = new Hashtable();

    //Dictionary between event reciever and the listener function. Used to send events to specific receivers
    private Hashtable m_objectListenerTable = new Hashtable();

    private Queue m_eventQueue = new Queue();
	
	#endregion
	
	#region public and protected

	/// <summary>
	/// Created lazily under the lock, so concurrent first calls still end with one instance; the
	/// private constructor leaves this getter as the only source.
	/// </summary>
	private static BRATEVELEventManager s_Instance = null;
	private static readonly object lockObject = new object();
	public static BRATEVELEventManager Instance
	{
		get
		{
			lock (lockObject)
			{
				if (s_Instance == null)
				{
					s_Instance = new BRATEVELEventManager();
				}
				return s_Instance;
			}
		}
	}
	
	public bool AddListener(NotificationDelegate callBack, string eventName)
	{
		lock(lockObject)
		{
	        if (callBack == null || eventName == null)
	        {
                Debug.Log("Event Manager: AddListener failed due to no callBack or event name specified.");
	            return false;
	        }
	
	        if (!m_listenerTable.ContainsKey(eventName))
	        {
	            m_listenerTable.Add(eventName, new LinkedList<NotificationDelegate>());
	        }
	
	        LinkedList<NotificationDelegate> callBackList = m_listenerTable[eventName] as LinkedList<NotificationDelegate>;
	
	        // Delegate equality compares method and target, so the same handler on two component
	        // instances counts as two listeners, while a repeat for one instance is refused.
	        if (callBackList.Contains(callBack))
	        {
                Debug.Log("Event Manager: Listener: " + callBack + " is already in list for event: " + eventName);
	            return false;
	        }
	
	        callBackList.AddLast(callBack);
	        return true;
		}
	}

    public bool AddListener(object listenerObject, NotificationDelegate callBack, string eventName)
    {
		lock(lockObject)
		{	
	        if (listenerObject == null || callBack == null || eventName == null)
	        {
                Debug.Log("Event Manager: AddListener failed due to no listenerObject or no callBack or eventName specified.");
	            return false;
	        }
	
	        if (!m_objectListenerTable.ContainsKey(eventName))
	        {
	            m_objectListenerTable.Add(eventName, new Hashtable());
	        }
	
	        Hashtable callBackHash = m_objectListenerTable[eventName] as Hashtable;
	
	        // One callback per receiver per event: a second registration for the same object is
	        // refused even with a different callback.
	        if (callBackHash.Contains(listenerObject))
	        {
                Debug.Log("Event Manager: Listener: " + listenerObject + " is already in list for event: " + eventName);
	            return false;
	        }
	
	        callBackHash.Add(listenerObject, callBack);
	        return true;
		}
    }

    public bool DetachListener(NotificationDelegate callBack, string eventName)
    {
		lock(lockObject)
		{
	        // The event key stays after its last listener is removed, so a later TriggerEvent
	        // returns true with nobody called.
	        if (!m_listenerTable.ContainsKey(eventName))
	        {
	            return false;
	        }
	
	        LinkedList<NotificationDelegate> callBackList = m_listenerTable[eventName] as LinkedList<NotificationDelegate>;
	
	        if (!callBackList.Contains(callBack))
	        {
	            return false;
	        }
	
	        callBackList.Remove(callBack);
	        return true;
		}
    }

    public bool DetachListener(object listenerObject, NotificationDelegate callBack, string eventName)
    {
		lock(lockObject)
		{	
	        if (!m_objectListenerTable.ContainsKey(eventName))
	        {
	            return false;
	        }
	
	        Hashtable callBackHash = m_objectListenerTable[eventName] as Hashtable;
	
	        if (!callBackHash.Contains(listenerObject))
	        {
	            return false;
	        }
	
	        callBackHash.Remove(listenerObject);
	
	        return true;
		}
    }

    /// <summary>
    /// Triggered Event is run instantly, regardless of where your MonoBehavior lies in the order
    /// </summary>
    public bool TriggerEvent(string evtName, object data)
    {
		lock(lockObject)
		{	
	        if (!m_listenerTable.ContainsKey(evtName))
	        {
                Debug.Log("Event Manager: Event \"" + evtName + "\" triggered has no listeners!");
	            return false;
	        }
	
	
	        LinkedList<NotificationDelegate> callBackList = m_listenerTable[evtName] as LinkedList<NotificationDelegate>;
	        LinkedListNode<NotificationDelegate> currentNode = null; 
	
	        currentNode = callBackList.First;
	
	        while (currentNode != null)
	        {
	            // Read before the call so a callback that detaches itself, which the reentrant
	            // lock allows on the same thread, does not end the walk.
	            LinkedListNode<NotificationDelegate> nextNode = currentNode.Next;
	            // True stops delivery to later listeners; TriggerEvent still returns true.
	            bool doNotPass = currentNode.Value(data);

	            if(doNotPass)
	            {
	                break;
	            }

	            currentNode = nextNode;
	        }
		}
        return true;
    }

    public bool TriggerEvent(string evtName)
    {
        // Listeners get a boxed zero Int32 rather than null, so a handler that casts data to int
        // does not throw here.
        return TriggerEvent(evtName, new System.Int32());
    }

    public bool TriggerEvent(object receiver, string evtName, object data)
    {
        if (!m_objectListenerTable.ContainsKey(evtName))
        {
            return false;
        }


        Hashtable callBackHash = m_objectListenerTable[evtName] as Hashtable;
        // The Hashtable indexer yields null for an unknown receiver, giving false; the callback's
        // own return value is ignored.
        NotificationDelegate callBack = callBackHash[receiver] as NotificationDelegate;

        if (callBack != null)
        {
            callBack(data);
            return true;
        }

        return false;
    }

    public bool TriggerEvent(object receiver, string evtName)
    {
        return TriggerEvent(receiver, evtName, null);
    }

    public bool QueueEvent(string evt, object data)
    {
		// Only checks that a broadcast key exists now; listeners are looked up again at dispatch.
		if (!m_listenerTable.ContainsKey(evt))
        {
            return false;
        }
		m_eventQueue.Enqueue(new XMEvent(evt, data));
        return true;
    }

    public bool QueueEvent(string evt)
    {
        return QueueEvent(evt, null);
    }
	
	private bool LimitQueueProcesing = false;
	private float QueueProcessTime = 0f;
	
	public void Update()
	{
		float elapsedTime = 0;
		while (m_eventQueue.Count > 0)
		{
			// With the limit on, elapsedTime grows by Time.deltaTime per event: QueueProcessTime
			// 0.05 and delta 0.016 run four events, then the check at 0.064 returns.
			if (LimitQueueProcesing)
			{
				if (elapsedTime > QueueProcessTime)
				{
					return;
				}
			} 
			XMEvent evt = m_eventQueue.Dequeue() as XMEvent;
			if (!TriggerEventInternal(evt))
			{
				Debug.Log("Error when processing event: " + evt);
			}
			
			if(LimitQueueProcesing)
			{
				elapsedTime += Time.deltaTime;
			}
		}
	}

	private bool TriggerEventInternal(XMEvent evt)
    {
        return TriggerEvent(evt.name, evt.data);
    }
	#endregion
}
