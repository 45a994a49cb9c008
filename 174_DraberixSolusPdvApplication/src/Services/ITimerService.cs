/*
 * Declares a timer that runs a handler at an interval, can be restarted with an interval and
 * handler, and can be stopped. Android restarts go through a separate asynchronous path.
 */
using System;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface ITimerService
    {
        Task CreateTimer(TimeSpan interval, Action handler);
        void Restart(TimeSpan interval, Action handler);
        Task RestartMobileAndroid(TimeSpan interval, Action handler);

        void Stop(bool isPosNano);
    }
}
