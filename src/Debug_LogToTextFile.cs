using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Log lines written before console output is on (Debug_Log.Out) go to a text file in
/// Application.persistentDataPath.
/// </summary>
public static class Debug_LogToTextFile
{
	private const string fileName = "DEBUG_LOG.txt";

	public static void WriteToLog(string text)
	{
		File.AppendAllText(Path.Combine(Application.persistentDataPath, fileName), text + Environment.NewLine);
	}
}
