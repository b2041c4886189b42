// Stand-in for the mobile ads library, not the library: the three types that
// src/GoogleMobileAds/Common/IAdLoaderClient.cs names, empty.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
