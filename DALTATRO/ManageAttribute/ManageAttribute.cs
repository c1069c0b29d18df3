/*
 * Resets fixed sets of files under two root folders given on the command line to
 * FileAttributes.Normal, which clears flags such as read-only and hidden. Main needs exactly two
 * arguments. It calls HandlePath1 for the first root and HandlePath2 for the second, skipping
 * either when its argument is empty. Each handler makes sure the root ends in a separator, creates
 * the root if it is absent, then works through a fixed list of subfolder and file-pattern pairs in
 * order. The handlers share no state.
 */
using System;
using System.IO;



namespace DALTATRO
{
	
	public class ManageAttribute
	{
		
		/// <summary>
		/// Resets named help files and one setup document under path1. Any exception ends the
		/// method at that point and only its message is printed, so the later lookups are not
		/// attempted. For example, a missing Help folder makes Directory.GetFiles throw.
		/// </summary>
		public void HandlePath1(string path1)
		{
			try 
			{
				// Adds a trailing separator so the plain concatenations below form child paths,
				// e.g. "C:\DALTATRO" becomes "C:\DALTATRO\" and then "C:\DALTATRO\Help". An empty string throws
				// here; Main never passes one.
				if(path1[path1.Length - 1] != Path.DirectorySeparatorChar)
					path1 = path1 + Path.DirectorySeparatorChar;
				// Creating the root does not create its Help or Setup subfolders. For a freshly
				// created root, the first GetFiles throws and the catch below ends the method.
				if(!Directory.Exists(path1))
					Directory.CreateDirectory(path1);
				
				foreach(string filepath in Directory.GetFiles(path1 + @"Help", @"ADMAIT_Tutorial_14_0.chm", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path1 + @"Help", @"ADMTutorial_DALTATRO_Home_14_0.chm", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path1 + @"Help", @"MoldDesign.chm", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				// ISYS.* matches every file named ISYS with any extension, but only directly in
				// Help.
				foreach(string filepath in Directory.GetFiles(path1 + @"Help", @"ISYS.*", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path1 + @"Setup\en-US\SetupRes\Docs", @"Readme_Inventor_Tooling.htm", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
			}
			catch (Exception e) 
			{  
				Console.WriteLine (e.Message);  
			} 
		}

		
		/// <summary>
		/// Follows the same flow as HandlePath1 for the second root. Each entry is either an exact
		/// file name in one folder or "*.*" with AllDirectories, which resets every file in that
		/// folder's whole subtree. A missing folder early in the list stops all the entries after
		/// it.
		/// </summary>
		public void HandlePath2(string path2)
		{
			try 
			{
				if(path2[path2.Length - 1] != Path.DirectorySeparatorChar)
					path2 = path2 + Path.DirectorySeparatorChar;
				if(!Directory.Exists(path2))
					Directory.CreateDirectory(path2);
				
				// Recursive, so it covers files at any depth under Design Data\DALTATRO.
				foreach(string filepath in Directory.GetFiles(path2 + @"Design Data\DALTATRO", "*.*", SearchOption.AllDirectories))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Tutorial Files", @"Exp-Mobile Bottom.ipt", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Tutorial Files", @"Exp-Mobile Top.ipt", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Tutorial Files", @"Mobile Top.ipt", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Tutorial Files", @"MobileTopComplete.ipt", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Tutorial Files\Mold", "*.*", SearchOption.AllDirectories))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Templates", @"Mold Design.iam", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Templates\English", @"Mold Design (in).iam", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Templates\Metric", @"Mold Design (DIN).iam", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Templates\Metric", @"Mold Design (mm).iam", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Samples", @"Samples Gallery.htm", SearchOption.TopDirectoryOnly))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Samples\Models\Mold Design", "*.*", SearchOption.AllDirectories))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Samples\STANDARD Parts\en-US\GBA", "*.*", SearchOption.AllDirectories))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Samples\STANDARD Parts\en-US\GBB", "*.*", SearchOption.AllDirectories))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Samples\STANDARD Parts\en-US\GPA", "*.*", SearchOption.AllDirectories))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Samples\STANDARD Parts\en-US\JIS 1176", "*.*", SearchOption.AllDirectories))
					File.SetAttributes(filepath, FileAttributes.Normal);
				foreach(string filepath in Directory.GetFiles(path2 + @"Samples\STANDARD Parts\en-US\SPN", "*.*", SearchOption.AllDirectories))
					File.SetAttributes(filepath, FileAttributes.Normal);
			}
			catch (Exception e) 
			{  
				Console.WriteLine (e.Message);  
			} 
		}
		
		public static void Main(string[] args)
		{
			try
			{
				string path1 = "";
				string path2 = "";
				// To process only one root, pass an empty string for the other; the checks below
				// skip it.
				if(args.Length != 2)
				{
					Console.WriteLine("Please input the path1 and path2.");
					return;
				}
				path1 = args[0];
				path2 = args[1];
				
				ManageAttribute ma = new ManageAttribute();
				// HandlePath1 catches its own exceptions, so HandlePath2 still runs after a
				// failure under path1.
				if(path1 != "")	ma.HandlePath1(path1);
				if(path2 != "")	ma.HandlePath2(path2);
			}
			catch(IOException e)
			{
				// The handlers catch their own exceptions, so these blocks only see failures
				// raised in Main itself.
				Console.WriteLine(e.Message);
			}
			catch(Exception e) 
			{  
				Console.WriteLine (e.Message);  
			}
		}
		
		
	}

}
