/*
 * Links update steps into a chain. Start runs a subclass's Work, which calls NextTask to start the
 * following step, and the last step fires OnUpdateFinish through Finish.
 */
using System;
using UnityEngine;

public abstract class TordaRixUpdatesTask
{
    // Fields
    public FinishHendle OnUpdateFinish;
    protected TordaRixUpdatesTask m_NextTask;

    // Methods
    public TordaRixUpdatesTask(TordaRixUpdatesTask iNextTask)
    {
        this.m_NextTask = iNextTask;
        if (this.m_NextTask != null)
        {
            // Copies the next task's handlers as they are now. Delegates are immutable, so
            // handlers added to the next task later are not picked up here.
            this.OnUpdateFinish += this.m_NextTask.OnUpdateFinish;
        }
    }

    protected void NextTask()
    {
        if (this.m_NextTask != null)
        {
            this.m_NextTask.Start();
        }
        else
        {
            this.Finish();
        }
    }

    protected virtual void Finish()
    {
        if (this.OnUpdateFinish != null)
        {
            // The null argument arrives as a null params array, not as an array holding null.
            this.OnUpdateFinish(null);
        }
    }

    public void Stop()
    {
        this.Finish();
    }

    protected TordaRixUpdatesTask FindChind(TordaRixUpdatesTask iStartTask, Type iType)
    {
        if (iStartTask == null)
        {
            return null;
        }
        if (iStartTask.m_NextTask != null)
        {
            // The search starts after iStartTask and needs an exact type match; a subclass of
            // iType is passed over.
            if (iStartTask.m_NextTask.GetType() != iType)
            {
                return this.FindChind(iStartTask.m_NextTask, iType);
            }
            return iStartTask.m_NextTask;
        }
        return null;
    }

    public void Start()
    {
        this.Work();
    }

    protected abstract void Work();

    // Nested Types
    public delegate void FinishHendle(params object[] iParmas);
}
