using System;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Reflection;


//직렬화 예제 클래스
[Serializable]
public class ExampleObjectSerializableAttribute
{
    public string m_text_1;
    public string m_text_2;
    /// <summary>
    /// The formatter skips this field, so it comes back null after deserialization.
    /// </summary>
    [NonSerialized]
    public string m_text_3;
}

//ISerializable 인터페이스를 상속받아 직렬화 예제 클래스를 구현하는 방법. 1.0부터 모두 지원됨.
[Serializable]
public class ExampleObjectISerializable : ISerializable
{
    public string m_text_1;
    public string m_text_2;

    /// <summary>
    /// The formatter calls this constructor on deserialize; the key names must match those written
    /// in GetObjectData.
    /// </summary>
    public ExampleObjectISerializable(SerializationInfo info, StreamingContext context)
    {
        m_text_1 = (string)info.GetValue("m_text_1", typeof(string));
        m_text_2 = (string)info.GetValue("m_text_2", typeof(string));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("m_text_1", m_text_1);
        info.AddValue("m_text_2", m_text_2);
    }
}

/// <summary>
/// 4.0 이릿버전과 호완 되게 만들기 위한 클래스
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // Null or empty names bind to no type.
        if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
        {
            Type typeToDeserialize = null;

            // The stored assembly name is replaced with the running assembly, so data written by a
            // different build of the assembly still resolves to the types here.
            assemblyName = Assembly.GetExecutingAssembly().FullName;

            // The following line of code returns the type.
            typeToDeserialize = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            return typeToDeserialize;
        }

        return null;
    }
}

/// <summary>
/// 바이너리 serialize / deserialize 지원
/// </summary>
public class EasySerializer
{
    /// <summary>
    /// 파일로 바이너리 serialize 하기
    /// </summary>
    /// <param name="serializableObject"></param>
    /// <param name="filePath"></param>
    public static void SerializeObjectToFile(object serializableObject, string filePath)
    {
        // Set before every call so the Mono runtime uses reflection serialization.
        SetEnvironmentVariables();

        // FileMode.Create truncates an existing file.
        Stream stream = File.Open(filePath, FileMode.Create);
        var binaryFormatter = new BinaryFormatter();
        binaryFormatter.Binder = new VersionDeserializationBinder();
        try
        {
            binaryFormatter.Serialize(stream, serializableObject);
        }
        finally
        {
            stream.Close();
        }
    }



    /// <summary>
    ///  파일로 바이너리 deserialize 하기
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static System.Object DeserializeObjectFromFile(string filePath)
    {
        // A missing file gives null; the catch below covers a file removed between the check and
        // the open.
        if (!File.Exists(filePath)) return null;
        SetEnvironmentVariables();
        Stream stream = null;
        try
        {
            stream = File.Open(filePath, FileMode.Open);
        }
        catch (FileNotFoundException)
        {
            return null;
        }
        var binaryFormatter = new BinaryFormatter();
        binaryFormatter.Binder = new VersionDeserializationBinder();
        System.Object deserializedObject;
        try
        {
            deserializedObject = binaryFormatter.Deserialize(stream);
        }
        finally
        {
            stream.Close();
        }

        return deserializedObject;
    }

    private static void SetEnvironmentVariables()
    {
        // This setting will force the backend to use reflection serialization, which is what I want.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }
}
