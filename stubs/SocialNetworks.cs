// Stand-in for the share sheet, not the service: it logs what would be shared.
using UnityEngine;

public class SocialNetworks
{
	public static void ShareURL (string title, string url) { Engine.Log("ShareURL " + title + " " + url); }
}
