/*
 * Debug helper singleton. In debug builds, Init creates a timestamped log file in
 * persistentDataPath, prunes old logs, and subscribes WriteToLogFile to
 * Application.logMessageReceived so each message is appended to that file. ChceckEventCommand
 * separately tracks the order of event commands and reports one specific sequence. WriteToLogFile
 * writes to the path that DebugFileInitialize sets, so Init has to run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;

public class Debugger : SingletonMonoBehaviour<Debugger> {
    private string DebugLogFilePath = null;
    private string DebugLogFileFormat = "yyyyMMddHHmmss";
    private bool is_change_area;
    private bool is_logging_write_error;

    private static FileInfo debugUILabelFileInfo = null;
    private static Dictionary<string, int> objectList;

    public static void Init() {
        CreateFileUILabel();

        // File logging is set up only when UnityEngine.Debug.isDebugBuild is true; otherwise no
        // log file is created or written.
        if (UnityEngine.Debug.isDebugBuild) {
            Instance.DebugFileInitialize();
            Application.logMessageReceived += Instance.WriteToLogFile;
        }
    }

    public static void CreateFileUILabel() {
    }

    public static void WriteUILabel(UILabel l) {
    }

    public static void ChceckEventCommand(string commandId, string param0)
    {
        // is_change_area records whether the previous command was ChangeArea. ChangeArea followed
        // directly by EventFade with param0 "1" logs an error, while any other command in between
        // clears the flag first.
        switch (commandId)
        {
            case "ChangeArea":
                Instance.is_change_area = true;
                break;
            case "EventFade":
                if (Instance.is_change_area && (param0 == "1"))
                {
                    Debug.LogError("This Event Command which 'FadeIn' is next to 'ChangeArea' is Wrong Order !!! ");
                }
                Instance.is_change_area = false;
                break;
            default:
                Instance.is_change_area = false;
                break;
        }
    }

    void DebugFileInitialize() {
        var LogHeader = "Log_";
        // The timestamp format yields fourteen digits, so names take the form Log_ followed by
        // those digits and ".txt".
        DebugLogFilePath = LogHeader + System.DateTime.Now.ToString(DebugLogFileFormat) + ".txt";
        DebugLogFilePath = Application.persistentDataPath + "/" + DebugLogFilePath;

        var filePutNum = 9;

        DirectoryInfo Dinfo = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] Finfo = Dinfo.GetFiles();

        var fileList = new List<FileInfo>();
        foreach (FileInfo f in Finfo) {
            Debug.Log("file list : " + f.FullName);
            if (f.Name.StartsWith(LogHeader)) {
                fileList.Add(f);
            }
        }
        // Sorts oldest first by parsing the digits between "Log_" and ".txt" as a long; the
        // fixed-width format makes numeric order follow time order.
        Comparison<FileInfo> comp = delegate(FileInfo a, FileInfo b) {
            // ファイルの生成した日時
            var fileNameA = a.Name.Replace(LogHeader, string.Empty).Replace(".txt", string.Empty);
            var fileNameB = b.Name.Replace(LogHeader, string.Empty).Replace(".txt", string.Empty);

            var sA = long.Parse(fileNameA);
            var sB = long.Parse(fileNameB);
            if (sA < sB) {
                return -1;
            } else if (sA > sB) {
                return 1;
            } else {
                return 0;
            }
        };
        fileList.Sort(comp);

        // 削除するファイルの数を求める
        var deleteCount = fileList.Count - filePutNum;
        // カウント数が出ているかの確認とふぁいる削除
        deleteCount = System.Math.Max(0, deleteCount);
        // At most nine existing logs are kept before the new one is created. With 12 on disk,
        // deleteCount is 3 and the three oldest are removed, leaving ten after creation.
        for (var i = 0; i < deleteCount; ++i) {
            File.Delete(fileList[i].FullName);
        }

        FileInfo logFile = null;
        StreamWriter sw = null;
        try {
            logFile = new FileInfo(DebugLogFilePath);
            // CreateText creates the file empty, truncating any file with the same name, so later
            // writes can append to it.
            sw = logFile.CreateText();
            sw.Flush();
            sw.Close();
        }
        catch (Exception ex) {
            Debug.LogError("Debug File Write Error " + ex.ToString());
        }
    }

    void WriteToLogFile(string message, string stackTrace, LogType type) {
        FileInfo logFile = null;
        StreamWriter sw = null;

        try {
            logFile = new FileInfo(DebugLogFilePath);

            // The file is opened for appending and closed again for every message.
            sw = logFile.AppendText();

            if (type == LogType.Log) {
                sw.WriteLine(message);
            } else {
                sw.WriteLine(message);
                sw.WriteLine("Previous Logs StackTrace:" + stackTrace);
            }
            sw.Flush();
            sw.Close();
            sw = null;
        }
        catch (Exception e) {
            // Debug.LogException raises logMessageReceived again, which re-enters this method; the
            // flag stops a failing write from reporting itself recursively.
            if (!is_logging_write_error) {
                is_logging_write_error = true;
                Debug.LogException(e);
                is_logging_write_error = false;
            }
        }
    }
}
