using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;


#region MD5HashGenerator Class

/// <summary>
/// This class generates a hash code from the value of an object.
/// </summary>
class MD5HashGenerator
{
    /// <summary>
    /// This method generates an hash code depending on the source object which can be of an type.
    /// The source object must be serializable.
    /// </summary>
    /// <param name="sourceObject">The object you wish to have converted into an hashcode.
    /// This object has to be serializable by the system.
    /// </param>
    /// <returns>A hash code computed from the source object.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// If the sourceobject is null, you'll get an ArgumentNullException.
    /// </exception>
    public static string GenerateKey(object sourceObject)
    {
        string key = "";
        if (sourceObject == null)
        {
            throw new ArgumentNullException("Null as parameter is not allowed");
        }
        try
        {
            // A null key is returned rather than thrown when the object cannot be serialized:
            // ObjectToByteArray yields null, and ComputeHash turns the resulting
            // ArgumentNullException into null.
            key = ComputeHash(ObjectToByteArray(sourceObject));
            return key;
        }
        catch (AmbiguousMatchException e)
        {
            // Reflection ambiguity during serialization is rethrown as ApplicationException, so
            // callers see one exception type for that case.
            throw new ApplicationException("Could not definitly decide if object is serializable. Message:"+e.Message);
        }
    }
    /// <summary>
    /// This method serializes an object into an array of bytes, to get ready for performing the hashing action.
    /// </summary>
    /// <param name="objectToSerialize">The object you wish to serialize to get a Byte Array.</param>
    /// <returns> A byte array of a serialized object.</returns>
    private static Byte[] ObjectToByteArray(Object objectToSerialize)
    {
        MemoryStream fs = new MemoryStream();
        BinaryFormatter formatter = new BinaryFormatter();
        //must lock this part of code, cause serialization seems not to be thread-safe!
        try
        {
            // The lock is static, so serialization is serialized across all callers in the
            // process. A fresh formatter per call is still used.
            lock (locker)
            {
                formatter.Serialize(fs, objectToSerialize);
            }
            // ToArray copies the buffer before the finally block closes the stream.
            return fs.ToArray();
        }
        catch (SerializationException serExc)
        {
            Console.WriteLine("Error occured during serialization. Message: " +serExc.Message);
            // A SerializationException is written to the console, and null is returned instead of
            // the exception propagating.
            return null;
        }
        finally
        {
            fs.Close();
        }
    }
    /// <summary>
    /// Method getting a key from a Byte Array generated from the source object by serialisation.
    /// Uses and Standard MD5 CryptoServiceProvider.
    /// </summary>
    /// <param name="objectAsBytes">An object as Byte Array.</param>
    /// <returns>A string being returned from the Cryptoservice provides, a 16 byte key as a string.</returns>
    private static String ComputeHash(Byte[] objectAsBytes)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        try
        {
            // MD5 always yields 16 bytes.
            byte[] result = md5.ComputeHash(objectAsBytes);
            //build the String representation of the byte array result
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
            {
                // "X2" gives two uppercase hex digits per byte, so a key is always 32 characters,
                // for example 0x0A becomes "0A".
                sb.Append(result[i].ToString("X2"));
            }

            return sb.ToString();
        }
        catch (ArgumentNullException)
        {
            Console.WriteLine("Hash has not been generated.");
            return null;
        }
        finally
        {
            md5.Dispose();
        }
    }
    private static readonly object locker=new object();
}
#endregion
