/*
 * Writes any object to a file as JSON with JsonUtility and reads a GameMakerData back. When the
 * file is missing it logs an error and returns NewDefault() instead.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Record 
{

    //保存游戏数据到JSON文件 
    public static void SaveData(string fname, System.Object obj) 
    { 
        //转换为JSON格式 
        string json = JsonUtility.ToJson(obj); 
        // File.CreateText replaces any existing file at this path.
        StreamWriter sw = File.CreateText(fname); 
        sw.Write(json); 
        sw.Close(); 
    } 
    //从游戏JSON中加载游戏数据 
    public static SaveDataModel.GameMakerData LoadData(string fname) 
    { 
        if (!File.Exists(fname)) 
        {
            Debug.LogError("文件不存在:" + fname); 
            return new SaveDataModel.GameMakerData().NewDefault(); 
        } 
        StreamReader sr = File.OpenText(fname); 
        var str = sr.ReadToEnd(); 
        sr.Close(); 
        return JsonUtility.FromJson<SaveDataModel.GameMakerData>(str); 
    } 
}
