/*
 * Adapts task-returning delegates to a Xamarin.Forms Command; the Task is discarded, so Execute
 * returns once the delegate first yields.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Utils
{
    class AsyncCommand : Command
    {
        public AsyncCommand(Func<Task> execute) : base(() => execute())
        {
        }

        /// <summary>
        /// Execute receives the command parameter.
        /// </summary>
        public AsyncCommand(Func<object, Task> execute) : base(parameter => execute(parameter))
        {
        }
    }
}
