/*
 * Static helpers that write an object to a file with BinaryFormatter and read one back, either
 * from a file path or from a byte array. Each one logs the message of a SerializationException and
 * rethrows it, and the finally block closes the stream whether or not the call succeeded.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class LHFileManager : MonoBehaviour
{
#region Callback Function
	void Start () {
		
	}
#endregion


#region Serialize / Deserialize
	public static void Serialize_SaveFile(string filePath, object objectToSave)
	{
		// FileMode.Create creates the file or truncates an existing one. The stream is opened
		// before the try, so an open failure is not caught here and leaves nothing to close.
		FileStream fileStream = new FileStream(filePath, FileMode.Create);

		BinaryFormatter serializer = new BinaryFormatter();

		try	{
			serializer.Serialize(fileStream, objectToSave);
		}
		catch (SerializationException serializationException) {
			Debug.Log("Failed to serialize. Reason: " + serializationException.Message);
			throw;
		}
		finally	{
			fileStream.Close();
		}
	}
	public static void Deserialize_LoadFile(string filePath, ref object objectToLoad)
	{
		float start = Time.realtimeSinceStartup;
		
		// FileMode.Open throws if the file does not exist, and that exception escapes without the
		// log message.
		FileStream fileStream = new FileStream(filePath, FileMode.Open);
		
		try	{
			BinaryFormatter serializer = new BinaryFormatter();
			// The result is an untyped object, so the caller must cast it to the type that was
			// saved.
			objectToLoad = serializer.Deserialize(fileStream);
		}
		catch (SerializationException serializationException) {
			Debug.Log("Failed to deserialize. Reason: " + serializationException.Message);
			throw;
		}
		finally	{
			fileStream.Close();
		}
	}
	public static void Deserialize_FromWWW(byte[] bytes, ref object objectToLoad)
	{
		float start = Time.realtimeSinceStartup;
		
		MemoryStream fileStream = new MemoryStream(bytes);
		
		try	{
			BinaryFormatter serializer = new BinaryFormatter();
			objectToLoad = serializer.Deserialize(fileStream);
		}
		catch (SerializationException serializationException) {
			Debug.Log("Failed to deserialize. Reason: " + serializationException.Message);
			throw;
		}
		finally	{
			fileStream.Close();
			// Logs the seconds since start, even when deserialization threw.
			Debug.Log("elapsed time : " + (Time.realtimeSinceStartup - start));
		}
	}
#endregion


#region For Debug
	public void ShowCurrentPath()
	{
	}
#endregion
}
