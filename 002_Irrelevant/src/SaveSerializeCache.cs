/*
 * Process-wide singleton that writes GSFinalSaveData to files and reads it back with
 * BinaryFormatter. Each method opens its own FileStream in a using block, so the file is closed
 * even when serialization throws. Every exception is caught, logged through Debug.LogError when
 * InUnity is set, and turned into a null or false result. Read methods return null when the file
 * does not exist. GetSerializer keeps one formatter per Type, while the read and write methods
 * each create a new formatter per call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveSerializeCache
{
    #region fields

    /// <summary>
    /// When false, caught exceptions are dropped without any logging.
    /// </summary>
    public static bool InUnity = true;

    Dictionary<Type, BinaryFormatter> _Serializers = new Dictionary<Type, BinaryFormatter>();

    #endregion

    #region properties

    /// <summary>
    /// Created by the static initializer; the private constructor keeps any other instance from
    /// being made.
    /// </summary>
    static SaveSerializeCache _Instance = new SaveSerializeCache();
    public static SaveSerializeCache Instance
    {
        get
        {
            return _Instance;
        }
    }

    #endregion

    #region constructors

    private SaveSerializeCache()
    {
    }

    #endregion

    #region methods

    public BinaryFormatter GetSerializer(Type type)
    {
        // A repeated call for the same Type returns the same formatter; the first call for a Type
        // creates and stores one.
        if (_Serializers.ContainsKey(type))
        {
            return _Serializers[type];
        }

        BinaryFormatter bFormatter = new BinaryFormatter();
        _Serializers[type] = bFormatter;
        return bFormatter;
    }
	
	public object Deserialize(string filename, Type type)
    {
        // Returns whatever object graph the file holds, with no type check, or null if the file is
        // absent or reading fails.
        Object result = null;
        try
        {
            if (File.Exists(filename))
            {
                using (FileStream fileStream = new FileStream(filename, FileMode.Open))
                {
                	BinaryFormatter bFormatter = new BinaryFormatter();
                	result = bFormatter.Deserialize(fileStream);
                }
            }
        }
        catch (Exception e)
        {
            if (InUnity)
                UnityEngine.Debug.LogError(e);
        }
        return result;
    }
	
	public void ClearAll(object data, string filename)
	{
        try
        {
        	BinaryFormatter bFormatter = new BinaryFormatter();
            // Truncate throws if the file does not exist; that is logged and nothing is written.
            using (FileStream fileStream = new FileStream(filename, FileMode.Truncate))
            {
            	bFormatter.Serialize(fileStream, data);
            }
        }
        catch (Exception e)
        {
            if (InUnity)
                UnityEngine.Debug.LogError(e);
        }	
	}
	
	public void Serialize(GSFinalSaveData data, string filename)
	{
        try
        {
        	BinaryFormatter bFormatter = new BinaryFormatter();
            // Create replaces an existing file or makes a new one.
            using (FileStream fileStream = new FileStream(filename, FileMode.Create))
            {
            	bFormatter.Serialize(fileStream, data);
            }
        }
        catch (Exception e)
        {
            if (InUnity)
                UnityEngine.Debug.LogError(e);
        }
    }
	
	public GSFinalSaveData Deserialize(string filename)
    {
        GSFinalSaveData result = null;
        try
        {
            if (File.Exists(filename))
            {
                using (FileStream fileStream = new FileStream(filename, FileMode.Open))
                {
                	BinaryFormatter bFormatter = new BinaryFormatter();
                	// as yields null when the file holds some other type.
                	result = bFormatter.Deserialize(fileStream) as GSFinalSaveData;
                }
            }
        }
        catch (Exception e)
        {
            if (InUnity)
                UnityEngine.Debug.LogError(e);
        }
        return result;
    }

    public bool WriteToFile(GSFinalSaveData data, string filename)
    {
        bool l_success = false;
        try
        {
            BinaryFormatter bFormatter = new BinaryFormatter();
            using (FileStream fileStream = new FileStream(filename, FileMode.Create))
            {
                bFormatter.Serialize(fileStream, data);
            }
            // Set only after the stream has closed without an exception.
            l_success = true;
        }
        catch (Exception e)
        {
            if (InUnity)
                UnityEngine.Debug.LogError(e);
        }
        return l_success;
    }

    // Read a file and retrieve its data in data object
    public GSFinalSaveData ReadFromFile(string filename)
    {
        // Behaves the same as Deserialize(string): null for a missing file, a failed read or a
        // different stored type.
        GSFinalSaveData l_data = null;
        try
        {
            if (File.Exists(filename))
            {
                using (FileStream fileStream = new FileStream(filename, FileMode.Open))
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    l_data = bFormatter.Deserialize(fileStream) as GSFinalSaveData;
                }
            }
        }
        catch (Exception e)
        {
            if (InUnity)
                UnityEngine.Debug.LogError(e);
        }
        return l_data;
    }
    #endregion
}
