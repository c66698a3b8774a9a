/*
 * Holds a friends' pictures-and-scores result and defines an abstract base for timed jobs that
 * notify subscribers when they end. A job stores its absolute expiry at construction. Subclasses
 * implement Start, Terminate and SubClone, and call EndJob, which passes a clone to failure
 * handlers before firing termination with the request ID.
 */
using UnityEngine;
using System;
using static ParseBridge;
using System.Collections.Generic;


public class TopFriendsPicturesResult
{
    public List<string> IDs;
    public List<int> Scores;
    public List<string> names;
    public Dictionary<string,Texture2D> Images;
    public FriendIdAndScore myScore;
}


public abstract class FacebookJob
{
    public string RequestID;
    public float ExpirationTime;
    protected float timeout;
	
	public abstract void Start();
    public abstract void Terminate();

    protected FacebookJob(string requestID, float timeout, CallbackDelegate callback)
    {
        RequestID = requestID;
        this.timeout = timeout;
        // The expiry is on the game clock: a job created at Time.time 10 with timeout 5 expires at
        // 15.
        ExpirationTime = Time.time + timeout;
        if (callback != null)
            OnJobTermination += callback;
    }

    public event CallbackDelegate OnJobTermination;
    public event Action<FacebookJob> OnFailure;

    public delegate void CallbackDelegate(string requestID);
    

    public FacebookJob Clone()
    {
        FacebookJob clone = this.SubClone();
        // Handlers are copied one by one so the clone keeps them after this job clears its own
        // events.
        if(OnJobTermination != null)
            foreach (CallbackDelegate jobTerminationDelegate in OnJobTermination.GetInvocationList())
                clone.OnJobTermination += jobTerminationDelegate ;
        if (OnFailure != null)
            foreach (Action<FacebookJob> failure in OnFailure.GetInvocationList())
                clone.OnFailure += failure;
        return clone;
    }

    protected abstract FacebookJob SubClone();

    protected void EndJob(bool success)
    {
        if (!success && OnFailure != null)
        {
            OnFailure(this.Clone());
            // Clearing after invoking stops each event from firing twice if EndJob is called
            // again.
            OnFailure = null;
        }
        if (OnJobTermination != null)
        {
            OnJobTermination(RequestID);
            OnJobTermination = null;
        }
    }
}
