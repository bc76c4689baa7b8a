/*
 * Abstract base that gives each event a name, set once in the constructor and then read-only.
 */
using UnityEngine;

namespace HorseBet
{
    public abstract class Event
    {
	    private string name;

	    public Event(string name)
	    {
		    this.name = name;
	    }

	    public string Name
	    {
		    get { return this.name; }
	    }
    }
}
