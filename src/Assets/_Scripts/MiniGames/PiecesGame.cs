/*
 * Serializable data classes for puzzle levels. DataList holds an array of PieceInformation, and
 * each level nests its own PieceList entries and EnglishWord entries.
 */
using DragonBones;
using UnityEngine;

//数据结构 对应Json文件的数据格式
[System.Serializable]
public class DataList
{
    public PieceInformation[] dataList;
}

[System.Serializable]
public class PieceList
{
    public int index;
    public string pieceName;
}

[System.Serializable]
public class EnglishWord
{
    public string word;
    public string texturePath;
    public string audio_china;
    public string audio_english;
}

[System.Serializable]
public class PieceInformation
{
    public int level; //关卡等级
    public int pieceNum; //拼图数量
    public string texturePath; //背景图片地址
    public string finishTexture; //完成后的图片
    public string storyAudio; //语音内容
    /// <summary>
    /// The completion flag is kept as a string, not a bool.
    /// </summary>
    public string isFinish; //是否完成
    public PieceList[] pieceList;
    public EnglishWord[] englishWord; // 记录单词的信息
}
