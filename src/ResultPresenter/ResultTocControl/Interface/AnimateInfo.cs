/*
 * AnimateAxes holds the times of the steps and maps a step number counted from 1 to its time;
 * AnimateInfo pairs those axes with the step to show.
 */
using System;
using System.Collections.Generic;

namespace DHI.ResultPresenter.ResultTocControl.Interface
{
    public enum AnimateState
    {
        Stopped,
        Playing,
        Paused
    }

    // The time steps that an animation runs through.
    public class AnimateAxes
    {
        private readonly IList<DateTime> _baseStepDatetimes;

        public AnimateAxes(IList<DateTime> baseStepDatetimes)
        {
            _baseStepDatetimes = baseStepDatetimes;
        }

        // stepNo1 counts from 1.
        public DateTime GetBaseStepDatetime(int stepNo1)
        {
            // Step 2 reads index 1; a step of 0 or past the last time is out of range and throws.
            return _baseStepDatetimes[stepNo1 - 1];
        }
    }

    // The step that an animation shows.
    public class AnimateInfo
    {
        public AnimateInfo(AnimateAxes axes, int stepNo1)
        {
            Axes = axes;
            StepNo1 = stepNo1;
        }

        public AnimateAxes Axes { get; }

        public int StepNo1 { get; }
    }
}
