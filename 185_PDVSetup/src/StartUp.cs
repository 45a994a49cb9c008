/*
 * Before starting the application, loads every embedded resource ending in ".dll" into memory,
 * then registers a resolver that hands those assemblies to the runtime when it asks for them by
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PDV.Setup {
	public class StartUp {
		[STAThread]
		public static void Main() {
			var assemblies = new Dictionary<string, Assembly>();
			var cur_assembly = Assembly.GetExecutingAssembly();

			IEnumerable<String> all_files = cur_assembly.GetManifestResourceNames().Where(n => n.EndsWith(".dll"));
			foreach (var afile in all_files) {
				using (Stream reader = cur_assembly.GetManifestResourceStream(afile)) {
					if (reader == null) continue;
					var arr_bytes = new byte[reader.Length];
					// Stream length sizes the buffer, so the whole resource is read into one
					// array.
					reader.Read(arr_bytes, 0, arr_bytes.Length);
					try {
						assemblies.Add(afile, Assembly.Load(arr_bytes));
					} catch (Exception ex) {
						// A resource that fails to load is skipped and only noted in debug output;
						// startup continues.
						Debug.Print(string.Format("Failed to load: {0}, Exception: {1}", afile, ex.Message));
					}
				}
			}

			AppDomain.CurrentDomain.AssemblyResolve += (s, e) => {
				var resource_name = new AssemblyName(e.Name);

				// A lookup hits only when a manifest resource name is exactly "Name.dll", e.g.
				// "Foo.dll" for assembly Foo.
				var file_name = string.Format("{0}.dll", resource_name.Name);
				if (assemblies.ContainsKey(file_name))
					return assemblies[file_name];

				// Null lets the runtime continue its normal failure path for unknown assemblies.
				return null;
			};

			// Runs after the resolver is registered, so the embedded assemblies App needs can be
			// resolved.
			App.Main();
		}
	}
}
