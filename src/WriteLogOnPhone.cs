/*
 * Appends every Unity log message to log.txt under the persistent data path, adding the stack
 * trace for exceptions only, until OnDestroy unregisters the callback.
 */
using UnityEngine;
using System.IO;

public class WriteLogOnPhone : MonoBehaviour
{
	private string logPath;

	void Awake()
	{
		logPath = Application.persistentDataPath + "/log.txt";
		Directory.CreateDirectory(Application.persistentDataPath);
		Application.RegisterLogCallback(HandleLog);
	}

	void OnDestroy()
	{
		Application.RegisterLogCallback(null);
	}

	void HandleLog(string condition, string stackTrace, LogType type)
	{
		File.AppendAllText(logPath, type + ": " + condition + "\n" + (type == LogType.Exception ? stackTrace + "\n" : ""));
	}
}
