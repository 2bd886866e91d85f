using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Utils
{
    class AsyncCommand : Command
    {
        /// <summary>
        /// Any exception in the task is not observed, because the returned task is dropped.
        /// </summary>
        public AsyncCommand(Func<Task> execute) : base(() => execute())
        {
        }

        /// <summary>
        /// The command parameter is ignored; execute always receives null.
        /// </summary>
        public AsyncCommand(Func<object, Task> execute) : base(() => execute(null))
        {
        }
    }
}
