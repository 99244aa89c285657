/*
 * Runs the program named by the first argument and saves all of its standard output to the file
 * named by the second.
 */
namespace GtkSharpInstaller {
	
	public class Redirector {
	
		public static int Main (string [] args) {
			if (args.Length != 2) {
				System.Console.Error.WriteLine ("Usage: redirector.exe <program> <file>");
				return 1;
			}

			System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo (args [0]);
			psi.RedirectStandardOutput = true;
			// Redirecting output requires UseShellExecute to be false, or Process.Start throws.
			psi.UseShellExecute = false;
			System.Diagnostics.Process program = System.Diagnostics.Process.Start (psi);

			System.IO.StreamWriter writer = new System.IO.StreamWriter (System.IO.File.Create (args [1]));
			// ReadToEnd blocks until the program closes its output, and WriteLine adds one
			// trailing newline.
			writer.WriteLine (program.StandardOutput.ReadToEnd ());
			writer.Close ();
			return 0;
		}
	}
}
