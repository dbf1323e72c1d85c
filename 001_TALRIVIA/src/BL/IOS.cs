/*
 * Reports the device online only when google.com answers a reachability check within 5000
 * milliseconds.
 */
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;
using TALRIVIA.Interface;

namespace TALRIVIA.BL
{
	public class IOS : IInternet
	{
		public async Task<bool> CheckConnectivity()
		{
			if (await CrossConnectivity.Current.IsReachable("google.com", 5000))
			{
				return true;
			}

            return false;
		}
	}
}
