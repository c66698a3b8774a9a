using UnityEngine;
using Facebook.Unity;

// This is the abstract class for all facebook jobs.
// It uses FacebookJob for common tasks (like timeout) and adds extra support for jobs, that have a result (like FriendsJob has friends list)
// To create a new job, inherit from this class and implement GenerateResult method.

// ReturnType is any class that should be returned when the job has finished.
public abstract class FacebookJob<ReturnType> : FacebookJob
{
    public ReturnType Result;
    public bool ResultObtained;

    public delegate void CallbackWithResultDelegate(string requestID, ReturnType returnValue, JobTerminationCode terminationCode);
    public event CallbackWithResultDelegate OnJobTerminationWithResult;

    // success is true when result could be generated succesfully.
    protected abstract ReturnType GenerateResult(IResult fbResult, out bool success);

    // This method must be overridden when the job has extra fields.
    // Use this signature: 
    // protected override FacebookJob<YourReturnTyp> CloneWithJobSpecificFields() {
    //        return new YourFacebookJob(parameters, JobTerminationCallback);
    // }
    protected abstract FacebookJob<ReturnType> CloneWithJobSpecificFields();

    public FacebookJob(string requestID, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback)
    {
        if (jobTerminationWithResultCallback != null)
            OnJobTerminationWithResult += jobTerminationWithResultCallback;
    }

    public void FacebookCallback(IResult fbResult)
    {
        bool success;
        Result = GenerateResult(fbResult, out success);
        ResultObtained = success;
        EndJob(success);
        CallAndClearOnJobTerminationWithResult(Result, success ? JobTerminationCode.Success : JobTerminationCode.Failure);
    }

    public override void Terminate()
    {
        EndJob(false);
        CallAndClearOnJobTerminationWithResult(default(ReturnType), JobTerminationCode.Failure);
    }

    // Cloning with return type
    protected override FacebookJob SubClone()
    {
        FacebookJob<ReturnType> fbJob = (FacebookJob<ReturnType>)CloneWithJobSpecificFields();

        if (OnJobTerminationWithResult != null)
        {
            foreach (var j in OnJobTerminationWithResult.GetInvocationList())
            {
                fbJob.OnJobTerminationWithResult += j as CallbackWithResultDelegate;
            }
        }

        return fbJob;
    }

    void CallAndClearOnJobTerminationWithResult(ReturnType result, JobTerminationCode jobTerminationCode)
    {
        if (OnJobTerminationWithResult != null)
        {
            OnJobTerminationWithResult(RequestID, result, jobTerminationCode);
            OnJobTerminationWithResult = null;
        }
    }
}
