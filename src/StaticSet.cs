/*
 * Holds the run's app version, access token and server address; SERVER_API_URL appends api.php
 * directly, so SERVER_URL needs its trailing slash.
 */
using System;

public class StaticSet {
	public static string AppVer4Digit = "1.0.0.0";
	public static string Access_Token = string.Empty;
	public static bool GetAllPermissions = false;

	// The game server's address, from the setting SERVER_URL.
	public static string SERVER_URL = Environment.GetEnvironmentVariable("SERVER_URL") ?? "http://localhost:8090/";

	public static string SERVER_API_URL {
		get { return SERVER_URL + "api.php"; }
	}
}
