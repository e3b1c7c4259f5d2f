/*
 * Checks that PowerAPI maps each power state change that Device sets to its event, and raises
 * nothing once disposed.
 */
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace NetAPI.Tests
{
	public class PowerAPITests
	{
		/// <summary>
		/// Handlers add to this list from PowerAPI's reader thread while the test polls its count.
		/// </summary>
		List<string> events = new List<string>();

		PowerAPI Listen()
		{
			PowerAPI power = new PowerAPI();
			power.UserIdle += delegate { events.Add("UserIdle"); };
			power.Idle += delegate { events.Add("Idle"); };
			power.On += delegate { events.Add("On"); };
			power.Off += delegate { events.Add("Off"); };
			power.Suspend += delegate { events.Add("Suspend"); };
			power.Resume += delegate { events.Add("Resume"); };
			return power;
		}

		[Fact]
		public void RaisesAnEventForEachPowerNotification()
		{
			using (PowerAPI power = Listen())
			{
				Device.SetPowerState(Device.POWER_STATE_USERIDLE);
				Device.SetPowerState(Device.POWER_STATE_IDLE);
				Device.SetPowerState(Device.POWER_STATE_SUSPEND);
				Device.SetPowerState(Device.POWER_STATE_ON);
				Device.SetPowerState(Device.POWER_STATE_OFF);
				Device.SetPowerState(Device.POWER_STATE_ON);
				// Six state changes raise seven events, because going from suspend to on raises
				// Resume before On.
				Assert.True(Device.WaitFor(() => events.Count == 7));
			}
			// Compared after Dispose, once the reader thread can no longer add to the list.
			Assert.Equal(new[] { "UserIdle", "Idle", "Suspend", "Resume", "On", "Off", "On" }, events);
		}

		[Fact]
		public void RaisesNothingAfterDispose()
		{
			// Disposed right away, so the state changes below must reach no handler.
			Listen().Dispose();
			Device.SetPowerState(Device.POWER_STATE_SUSPEND);
			Device.SetPowerState(Device.POWER_STATE_ON);
			Thread.Sleep(500);
			Assert.Empty(events);
		}
	}
}
