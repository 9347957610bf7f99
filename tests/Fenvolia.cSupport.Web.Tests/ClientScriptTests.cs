using System;
using System.IO;
using System.Linq;
using Jint;
using Jint.Native;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The web application's client scripts, as a browser loads them: the shared script, a page's or
	/// control's own script and the web resources of 005 and 007, run in one global scope.
	/// </summary>
	public sealed class ClientScript
	{
		/// <summary>The checkout's root folder.</summary>
		public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));

		private readonly Engine engine = new Engine();

		/// <summary>
		/// Runs <paramref name="host"/> (the test's stand-ins for the browser's objects that the scripts touch),
		/// then each script, named by its path under the checkout (e.g. 005_Fenvolia/web/Common/script/cSupport.js).
		/// </summary>
		public ClientScript(string host, params string[] scripts)
		{
			this.engine.Execute("var window = this, self = this, top = this, parent = this;");
			this.engine.Execute(host);
			foreach (string script in scripts)
			{
				this.engine.Execute(File.ReadAllText(Path.Combine(Repo, script)), script);
			}
		}

		/// <summary>Runs <paramref name="code"/> after the scripts and answers its value.</summary>
		public JsValue Run(string code)
		{
			return this.engine.Evaluate(code);
		}
	}

	public class ClientScriptTests
	{
		/// <summary>Every script of the web application and of the controls' web resources parses.</summary>
		[Fact]
		public void EveryScriptParses()
		{
			string[] scripts = Directory.GetFiles(Path.Combine(ClientScript.Repo, "005_Fenvolia"), "*.js", SearchOption.AllDirectories)
				.Concat(Directory.GetFiles(Path.Combine(ClientScript.Repo, "007_Fenvolia"), "*.js", SearchOption.AllDirectories))
				.Where(s => !s.Contains(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar) && !s.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar) && !s.EndsWith(".min.js"))
				.ToArray();
			Assert.NotEmpty(scripts);
			foreach (string script in scripts)
			{
				Exception error = Record.Exception(() => new Acornima.Parser().ParseScript(File.ReadAllText(script), script));
				Assert.True(error == null, script + ": " + error?.Message);
			}
		}
	}
}
