/*
 * Applies a pending update to ChoreoMaster.exe in the updater's own folder, then relaunches the
 * program and removes the updater itself. Main runs its steps in order: extract the archive, back
 * up the old exe, move the new file into place. Each step runs only if the earlier ones succeeded,
 * and any failure triggers cleanup and a restore from the .bak copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;

namespace ChoreoMasterUpdater {
	internal static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			var success = true;
			var folderPath = GetAssemblyDirectoryPath();
				var updzPath = Path.Combine(folderPath, "choreomaster.updz");
				var updPath = Path.Combine(folderPath, "choreomaster.upd");
				var exePath = Path.Combine(folderPath, "ChoreoMaster.exe");
				try {
					if (File.Exists(updzPath)) {
						if (File.Exists(updPath)) {
							// ZipFile.ExtractToDirectory throws if a target file already exists,
							// so a leftover .upd is removed first.
							File.Delete(updPath);
						}
						ZipFile.ExtractToDirectory(updzPath, folderPath);
						File.Delete(updzPath);
					}
				} catch {
					success = false;
				}
				if (success) {
					try {
						// Allows up to 20 tries, 500 ms apart (about 10 seconds), for the running
						// program to exit and release its file.
						var tries = 20;
						while (tries > 0) {
							try {
								if (File.Exists(exePath)) {
									if (File.Exists(exePath + ".bak")) {
										File.Delete(exePath + ".bak");
									}
									File.Move(exePath, exePath + ".bak");
								}
								tries = 0;
							} catch (IOException) {
								// Process may not be closed yet, loop
								tries--;
								Thread.Sleep(500);
							}
						}
					} catch {
						success = false;
					}
				}
				if (success) {
					try {
						// If no .upd exists, for example because there was no archive, this throws
						// and the failure path restores the backup.
						File.Move(updPath, exePath);
					} catch {
						success = false;
					}
				}
				if (!success) {
					try {
						if (File.Exists(updzPath)) {
							File.Delete(updzPath);
						}
						if (File.Exists(updPath)) {
							File.Delete(updPath);
						}
					} catch { }
					try {
						// Restores the backup only when nothing is at exePath, so a new exe
						// already moved in is kept.
						if (!File.Exists(exePath)) {
							File.Move(exePath + ".bak", exePath);
						}
					} catch { }
				}
				try {
					// The backup goes only once a program stands in its place again.
					if (File.Exists(exePath) && File.Exists(exePath + ".bak")) {
						File.Delete(exePath + ".bak");
					}
				} catch { }
				try {
					Process.Start(exePath);
				} catch { }
			// choice waits 3 seconds, defaulting to Y, so this process can exit before cmd deletes
			// its file.
			var si = new ProcessStartInfo {
				Arguments =
					"/C choice /C Y /N /D Y /T 3 & Del \"" + Assembly.GetExecutingAssembly().Location + "\"",
				WindowStyle = ProcessWindowStyle.Hidden,
				CreateNoWindow = true,
				FileName = "cmd.exe"
			};
			Process.Start(si);
		}

		public static string GetAssemblyFilePath() {
			var assemblyFile = Assembly.GetEntryAssembly().Location;
			if (String.IsNullOrWhiteSpace(assemblyFile)) {
				assemblyFile = Assembly.GetCallingAssembly().Location;
			}
			if (String.IsNullOrWhiteSpace(assemblyFile)) {
				assemblyFile = Assembly.GetExecutingAssembly().Location;
			}
			return assemblyFile;
		}

		public static string GetAssemblyDirectoryPath() {
			return Path.GetDirectoryName(GetAssemblyFilePath());
		}
	}
}
