/*
 * Runs repeating handlers on the Xamarin.Forms device timer. Stop halts all running timers.
 * RestartMobileAndroid bumps a generation counter before starting a new timer, which retires the
 * earlier ones.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class TimerService : ITimerService
    {
        private bool _shouldContinue = true;
        private int _generation;
        public Task CreateTimer(TimeSpan interval, Action handler)
        {
          var generation = _generation;
          Device.StartTimer(interval, () => {
              handler();
              // Returning false ends the device timer, so a stopped or superseded timer still runs
              // its handler once more before it ends.
              return _shouldContinue && generation == _generation;
          });

          return Task.CompletedTask;
        }
        public void Restart(TimeSpan interval, Action handler)
        {
        }

        public Task RestartMobileAndroid(TimeSpan interval, Action handler)
        {
            _generation++;
            _shouldContinue = true;
            return CreateTimer(interval, handler);
        }

        public void Stop(bool isPosNano)
        {
            _shouldContinue = false;
        }
    }
}
