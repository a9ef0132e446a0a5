/*
 * Routes events by EMessageType: listeners register per type, and SendMessage calls each listener
 * of the message's type in the order they were added.
 */
using System.Collections.Generic;

public class EventMessage
{
	public EMessageType myEvent;

	public EventMessage(EMessageType anEvent)
	{
		myEvent = anEvent;
	}
}

public delegate void MessageListener(EventMessage aMessage);

/// <summary>
/// Hands each message to the listeners of its type.
/// </summary>
public class MessageCenter
{
	public static MessageCenter ourInstance = new MessageCenter();

	private Dictionary<EMessageType, List<MessageListener>> myListeners = new Dictionary<EMessageType, List<MessageListener>>();

	public void AddListener(EMessageType aType, MessageListener aListener)
	{
		if (!myListeners.ContainsKey(aType))
		{
			myListeners[aType] = new List<MessageListener>();
		}
		// There is no duplicate check, so a listener added twice is called twice per message.
		myListeners[aType].Add(aListener);
	}

	public void RemoveListener(EMessageType aType, MessageListener aListener)
	{
		if (myListeners.ContainsKey(aType))
		{
			// List.Remove drops only the first matching entry.
			myListeners[aType].Remove(aListener);
		}
	}

	public void SendMessage(EventMessage aMessage)
	{
		if (!myListeners.ContainsKey(aMessage.myEvent))
		{
			return;
		}
		// ToArray snapshots the list, so listeners may add or remove listeners while being called;
		// such changes apply from the next message.
		foreach (MessageListener lListener in myListeners[aMessage.myEvent].ToArray())
		{
			lListener(aMessage);
		}
	}
}
