using System;
using System.IO;
using Microsoft.Win32;

namespace DALTATRO
{
	public class RegEdit
	{	
		public RegEdit()
		{
		
		}

		public static void Main(string[] args)
		{
			try
			{
				string keyName = "";
				string keyValue = "";

				if(args.Length !=2)
				{
                    System.Console.WriteLine("Please input the key name and key value.");
                    return;
				}

				keyName = args[0];
				keyValue = args[1];

				RegistryKey registryKey = Registry.CurrentUser;
				RegistryKey subKey = registryKey.OpenSubKey(@"Software\Autodesk\Inventor\RegistryVersion14.0\System\Preferences\Part",true);
				subKey.SetValue(keyName,keyValue,RegistryValueKind.DWord);
				registryKey.Close();
			}
			catch(IOException IOe)
			{
				System.Console.WriteLine(IOe.Message);
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e.Message);
			}
		}
	}
}
