using System.Collections;

namespace PelbeLor.Library
{
    /// <summary>A coroutine that no component of the caller owns: it runs on a runner of its own.</summary>
    public class Task
    {
        private class TaskRunner : TMonoSingleton<TaskRunner>
        {
        }

        public Task(IEnumerator routine, bool autoStart)
        {
            if (autoStart)
                TMonoSingleton<TaskRunner>.Instance.StartCoroutine(routine);
        }
    }
}
