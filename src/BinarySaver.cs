/*
 * Saves and loads the archive with BinaryFormatter. SerializeObject writes any object graph to the
 * target file, while DeserializeObject reads through a binder that admits only the archive's own
 * classes and core primitives, strings and generic collections, then returns the root only if it
 * is exactly an Archive, else null. A rejected type ends reading with a SerializationException
 * from the binder.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class BinarySaver
{
    public void SerializeObject(object toSerialize, string archiveFile)
    {
        // FileMode.Create creates the file or truncates an existing one before writing.
        var stream = new FileStream(archiveFile, FileMode.Create);
        var bf = new BinaryFormatter();
        bf.Serialize(stream, toSerialize);
        stream.Close();
    }

    public Archive DeserializeObject(string archiveFile)
    {
        // The using declaration closes the stream also when Deserialize or the binder throws.
        using var stream = new FileStream(archiveFile, FileMode.Open);
        var bf = new BinaryFormatter();
        bf.Binder = new ArchiveBinder();
        Archive archive = null;
        var obj = bf.Deserialize(stream);
        // Exact type comparison: a subclass of Archive also gets null.
        if (obj.GetType() == typeof(Archive))
        {
            archive = obj as Archive;
        }
        else
        {
            stream.Close();
            Debug.LogWarning("error archive.");
            return null;
        }

        stream.Close();
        return archive;
    }

    public bool hasFile(string fileName)
    {
        return File.Exists(fileName);
    }

    // Only lets the archive's own data types through when reading a save file.
    private class ArchiveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !isAllowed(type))
            {
                throw new SerializationException("unexpected type in archive: " + typeName);
            }
            return type;
        }

        private static bool isAllowed(Type type)
        {
            if (type.IsArray)
            {
                // Arrays are judged by their element type, so int[] passes and an array of an
                // unlisted class does not.
                return isAllowed(type.GetElementType());
            }
            // Each generic argument is checked first, then the bare definition: Dictionary<int,
            // EngineInfo> passes because int and EngineInfo do and Dictionary is a core
            // System.Collections.Generic type.
            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!isAllowed(arg))
                    {
                        return false;
                    }
                }
                type = type.GetGenericTypeDefinition();
            }
            if (type == typeof(Archive) || type == typeof(EngineInfo) || type == typeof(EventBuffInfo) || type == typeof(gameEventType))
            {
                return true;
            }
            return type.Assembly == typeof(object).Assembly
                && (type.IsPrimitive || type == typeof(string) || type.Namespace == "System.Collections.Generic");
        }
    }
}
