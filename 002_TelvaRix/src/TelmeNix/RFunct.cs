/*
 * Wraps registry access for the installer. Each helper opens or creates one subkey under the root
 * it is given, does a single read, write or delete, and closes the key in a finally block.
 * Failures are swallowed: reads return null, and writes and deletes do nothing, so callers must
 * treat null as a missing or unreadable entry.
 */
using Microsoft.Win32;
using System;


namespace TelmeNix{
    public static class RFunct{   
        public static void DeleteValue(RegistryKey regGroup, string subKey, string keyName){
            // The key is opened writable, which a delete needs. A missing subkey makes the call
            // return without effect.
            RegistryKey key = regGroup.OpenSubKey(subKey, true);
            
            if (key == null){
                return;
            }
            
            try{
                key.DeleteValue(keyName);
            }
            catch {
                //we don't care
        }
            finally {
                key.Close();
            }
    }

  public static string[] ReadSubKeys(RegistryKey regGroup, string subKey){
        RegistryKey rootKey = regGroup;
        RegistryKey key = rootKey.OpenSubKey(subKey);

        if (key == null){
          return null;
        }

        try{
          // A readable key with no subkeys gives an empty array, and a failure gives null.
          return key.GetSubKeyNames();
        }
        catch(Exception e){
          return null;
        }
        finally{
          key.Close();
        }
    }
    
    public static string ReadValue(RegistryKey regGroup, string subKey, string keyName)
    {
      RegistryKey key = regGroup.OpenSubKey(subKey);
      
        if (key == null){
          return null;
        }
        
        try{
          // GetValue returns null for an absent name, and ToString then throws. The catch turns
          // that into null, so absent and unreadable values look the same.
          return key.GetValue(keyName).ToString();
        }
        catch{
          return null;
        }
        finally{
          key.Close();
        }       
    }    
    
    public static void WriteDWordValue(RegistryKey regGroup, string subKey, string KeyName, object Value){
      // CreateSubKey opens the key or creates the whole path, so a write also creates any missing
      // parent keys.
      RegistryKey key = regGroup.CreateSubKey(subKey);
      
        if (key == null){
            return;
        }

        try{
          // The DWord kind needs a value that converts to a 32-bit integer. Otherwise SetValue
          // throws and the write is silently lost.
          key.SetValue(KeyName, Value, RegistryValueKind.DWord);
        }
        catch {
            //we don't care
      }
        finally{
            key.Close();
        }
    }
    
    
    public static void WriteValue(RegistryKey regGroup, string subKey, string KeyName, object Value){
          RegistryKey key = regGroup.CreateSubKey(subKey);
      
             if (key == null){
                 return;
             }

          try{
              // Without a kind, the stored kind is inferred from the value's type, so a string
              // becomes a plain string value.
              key.SetValue(KeyName, Value);
          }
          catch {
             //we don't care
          }
          finally{
              key.Close();
          }
   }
  
    
    public static void DeleteSubKeyTree(RegistryKey regGroup, string subKey, string keyName)
        {
            try
            {
                RegistryKey rootKey = regGroup;
                // The open serves only as an existence check. The key is closed before the tree is
                // deleted, and an absent key leaves nothing to do.
                RegistryKey key = rootKey.OpenSubKey(subKey + @"\" + keyName);

                if (key != null)
                {
                    key.Close();
                    rootKey.DeleteSubKeyTree(subKey + @"\" + keyName);
                }
            }
            catch (Exception e)
            {
            }
        }

    }
}
