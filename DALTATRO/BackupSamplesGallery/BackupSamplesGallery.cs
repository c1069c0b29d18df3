/*
 * Backs up and restores the top-level "Samples Gallery.htm" of the directory given as the first
 * argument, using an "Old" subfolder. "Add" copies the file into Old; "Erase" copies every file in
 * Old back over the directory, then removes Old. Errors are printed, not thrown.
 */
using System;
using System.IO;

namespace DALTATRO {
    public class BackupSamplesGallery {
        public static void Main(string[] args) {
            try {
                //Get All the File Name
                string file_name = "";
                string action = "";
                if (args.Length != 2) { Console.WriteLine("Please input the file name and action."); return; }
                file_name = args[0];
                action = args[1];
                // The pattern has no wildcards, so files holds zero or one path; with zero, "Add"
                // only creates an empty Old folder.
                string[] files = Directory.GetFiles(file_name, "Samples Gallery.htm", SearchOption.TopDirectoryOnly);

                if (action == "Add") {
                    Directory.CreateDirectory(file_name + "\\Old");
                    for (int i = 0; i < files.Length; i++) {
                        File.Copy(file_name + "\\" + Path.GetFileName(files[i]), file_name + "\\Old\\" + Path.GetFileName(files[i]), true);
                    }
                }
                else if (action == "Erase") {
                    for (int i = 0; i < files.Length; i++) {
                        // Clearing read-only lets the restoring copy below overwrite this file.
                        File.SetAttributes(file_name + "\\" + Path.GetFileName(files[i]), FileAttributes.Normal);
                    }
                    string[] s_files = Directory.GetFiles(file_name + "\\Old");
                    for (int i = 0; i < s_files.Length; i++) {
                        // Normal attributes let File.Delete remove the backup after it is copied
                        // back.
                        File.SetAttributes(file_name + "\\Old\\" + Path.GetFileName(s_files[i]), FileAttributes.Normal);
                        File.Copy(file_name + "\\Old\\" + Path.GetFileName(s_files[i]), file_name + "\\" + Path.GetFileName(s_files[i]), true);
                        File.Delete(file_name + "\\Old\\" + Path.GetFileName(s_files[i]));
                    }
                    // The delete is not recursive, so it relies on the loop above having emptied
                    // Old.
                    Directory.Delete(file_name + "\\Old");
                }
            }
            catch (IOException e) {
                Console.WriteLine(e.Message);
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
            }
        }
    }
}
