/*
 * Saves and loads raw byte arrays as files under Application.persistentDataPath, in a "table/" or
 * "media/" subfolder chosen by DataType. Save creates the folder if needed and overwrites the
 * file. Load reads the file back in 1024-byte chunks and returns an empty array for a missing
 * file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// DataManager クラス
/// 
/// データを管理するクラス
/// </summary>
namespace EvvaRio
{
    public class DataManager
    {
        /// <summary>
        /// どのデータを維持しているのか種別
        /// </summary>
        public enum DataType
        {
            TABLE,
            MEDIA
        }

        /// <summary>
        /// データの種類とディレクトリを関連付けるためのリスト
        /// </summary>
        protected static Dictionary<DataType, string> sDir = new Dictionary<DataType, string>()
        {
            { DataType.TABLE, "table/" },
            { DataType.MEDIA, "media/" }
        };

        /// <summary>
        /// ディレクトリ取得
        /// </summary>
        /// <param name="iType"></param>
        /// <returns></returns>
        public string GetSavePath(DataType iType)
        {
            // A type with no entry in sDir maps to the persistentDataPath root itself, still
            // ending in "/".
            string aDir = sDir.ContainsKey(iType)?sDir[iType]:string.Empty;
            return Application.persistentDataPath + "/" + aDir;
        }

        /// <summary>
        /// データの保存
        /// </summary>
        /// <param name="iType"></param>
        /// <param name="iName"></param>
        /// <param name="iData"></param>
        public void Save(DataType iType, string iName, byte[] iData)
        {
            string aDir = GetSavePath(iType);
            if (!Directory.Exists(aDir))
            {
                Directory.CreateDirectory(aDir);
            }

            // FileMode.Create replaces any existing file. BinaryWriter.Write(byte[]) writes the
            // bytes with no length prefix, so the file holds exactly iData.
            using (FileStream aStream = new FileStream(aDir + iName, FileMode.Create))
            {
                using (BinaryWriter aWriter = new BinaryWriter(aStream))
                {
                    aWriter.Write(iData);
                }
            }
        }

        /// <summary>
        /// データの読込
        /// </summary>
        /// <param name="iType"></param>
        /// <param name="iName"></param>
        /// <returns></returns>
        public byte[] Load(DataType iType, string iName)
        {
            string aDir = GetSavePath(iType);
            if (File.Exists(aDir + iName) == false)
            {
                // A missing file gives an empty array, not null, so callers can test Length == 0.
                return (new byte[0]);
            }

            FileInfo aInfo      = new FileInfo(aDir + iName);
            long aLength        = aInfo.Length;
            List<byte> aDataList= new List<byte>();
            using (FileStream aStream = new FileStream(aDir + iName, FileMode.Open))
            {
                using (BinaryReader aReader = new BinaryReader(aStream))
                {
                    // Reads in 1024-byte steps, and ReadBytes returns fewer bytes at the end. For
                    // example, a 2500-byte file gives chunks of 1024, 1024 and 452 bytes. An empty
                    // file skips the loop and returns an empty array.
                    for (long aLoop = 0; aLoop < aLength; aLoop += 1024)
                    {
                        aDataList.AddRange(aReader.ReadBytes(1024));
                    }
                }
            }

            return aDataList.ToArray();
        }
    }
}
