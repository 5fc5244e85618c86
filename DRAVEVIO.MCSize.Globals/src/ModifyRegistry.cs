using System;
using Microsoft.Win32;
namespace DRAVEVIO.MCSize.Globals
{	
	/// <summary>
	/// Reads and writes string values under SubKey of BaseRegistryKey, which is LocalMachine unless
	/// changed.
	/// </summary>
	public class ModifyRegistry
	{
		private string subKey;									   
		private RegistryKey baseRegistryKey = Registry.LocalMachine; 

		public ModifyRegistry()	{}	  
 
		
		public string SubKey 
		{	
			get
			{
				return this.subKey;
			}	 
			set
			{
				this.subKey = value ;
			} 
		} 
		
		public RegistryKey BaseRegistryKey
		{
			get
			{
				return baseRegistryKey;
			}
			set 
			{
				baseRegistryKey=value;	
			}
		}
 
		/// <summary>
		/// Value names are upper-cased before lookup, matching what Write stores; a missing key or
		/// value, a value that is not a string, or any error returns null.
		/// </summary>
		public string Read(string KeyName)    
		{
			// Opening the registry key
			RegistryKey rk = baseRegistryKey ; 
			// Open a subKey as read-only
			RegistryKey sk1 = rk.OpenSubKey(subKey); 
			// If the RegistrySubKey doesn't exist -> (null)
			if ( sk1 == null )
			{
				return null;
			}
			else
			{
				try
				{
					// If the RegistryKey exists I get its value
					// or null is returned.
					return (string)sk1.GetValue(KeyName.ToUpper()) ;
				}
				catch ( Exception ) 
				{
					// AAARGH, an error!
					return null ; 
				}
			}
		}

		/// <summary>
		/// Creates the subkey if needed; any failure, such as missing write access to LocalMachine,
		/// returns false rather than throwing.
		/// </summary>
		public bool Write(string KeyName, object Value)	 
		{
			try
			{
				// Setting
				RegistryKey rk = baseRegistryKey ; 
				// I have to use CreateSubKey 
				// (create or open it if already exits), 
				// 'cause OpenSubKey open a subKey as read-only
				RegistryKey sk1 = rk.CreateSubKey(subKey); 
				// Save the value
				sk1.SetValue(KeyName.ToUpper(),Value);

				return true ;
			}
			catch ( Exception )
			{
				// AAARGH, an error!
				return false ;	
			}
		}

		/// <summary>
		/// Returns zero both when the subkey is missing and when it cannot be read.
		/// </summary>
		public int SubKeyCount()
		{
			try
			{
				// Opening the registry key
				RegistryKey rk = baseRegistryKey ;
				// Open a subKey as read-only
				RegistryKey sk1 = rk.OpenSubKey(subKey); 
				
				// If the RegistrySubKey doesn't exist -> (null)
				if ( sk1 != null )
				{
					return sk1.SubKeyCount ;
				}
				else
				{
					return 0;
				}
			}
			catch (Exception)
			{
				return 0;
			}
		} 
		
		public  int ValueCount()
		{
			try
			{
				// Opening the registry key
				RegistryKey rk = baseRegistryKey ; 
				// Open a subKey as read-only
				RegistryKey sk1 = rk.OpenSubKey(subKey); 

				// If the RegistrySubKey doesn't exist -> (null)
				if ( sk1 != null )
				{				
					return sk1.ValueCount ;
				}
				else
				{
					return 0;
				}

			}
			catch ( Exception )
			{
				return 0 ; 
			}
		} 
	
	}
}
