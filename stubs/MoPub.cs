// Stand-in for the MoPub ad plug-in: only the shared full-screen cool-down time that AdsSdk reads and writes.
using System;

public class MoPubAd {
	public static DateTime _dt = DateTime.MinValue;
}
