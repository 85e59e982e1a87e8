using System;
using System.Diagnostics;
using System.Text;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Newtonsoft.Json;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the values of the options' Python script. At the first value python3 (python on
	/// Windows) starts, reading from its input a driver and the script, and writes the values, one
	/// JSON line each (bytes as hexadecimal text, dates as their text), which are read one a value;
	/// the process lives until Reset or Dispose. A failing script fails the generator with what
	/// Python wrote to its error output.
	/// </summary>
	[DgInfo(Name = "GeneratorNamePython", Description = "GeneratorDescriptionPython", ResourceSource = typeof(GeneratorsSR))]
	[DgOptionsType(typeof(PythonGeneratorOptions))]
	public class PythonGenerator : DataGenerator<object>, IDisposable
	{
		private const string driver = @"import sys, json, random, datetime, string, math
source = {0}
try:
    code, expression = compile(source, '<script>', 'eval'), True
except SyntaxError:
    code, expression = compile(source, '<script>', 'exec'), False
row = 0
while True:
    scope = {{'random': random, 'datetime': datetime, 'string': string, 'math': math, 'row': row}}
    if expression:
        value = eval(code, scope)
    else:
        exec(code, scope)
        value = scope.get('value')
    if isinstance(value, (bytes, bytearray)):
        value = value.hex()
    print(json.dumps(value, default=str))
    row += 1
";

		private Process process;
		private StringBuilder errors;

		public PythonGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		public override void Reset()
		{
			Dispose();
			base.Reset();
		}

		public void Dispose()
		{
			if (process == null)
			{
				return;
			}
			try
			{
				if (!process.HasExited)
				{
					process.Kill();
				}
			}
			catch (InvalidOperationException)
			{
			}
			process.Dispose();
			process = null;
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			if (process == null)
			{
				Start();
			}
			string line = process.StandardOutput.ReadLine();
			if (line == null)
			{
				process.WaitForExit();
				string message;
				lock (errors)
				{
					message = errors.ToString().Trim();
				}
				Dispose();
				throw new InvalidOperationException(string.Format(GeneratorsSR.PythonScriptFailed, message));
			}
			object value = JsonConvert.DeserializeObject(line, new JsonSerializerSettings { FloatParseHandling = FloatParseHandling.Decimal, DateParseHandling = DateParseHandling.None });
			if (value == null)
			{
				return DBNull.Value;
			}
			return value is long ? (decimal)(long)value : value is string || value is decimal || value is bool ? value : value.ToString();
		}

		private void Start()
		{
			errors = new StringBuilder();
			var startInfo = new ProcessStartInfo(Environment.OSVersion.Platform == PlatformID.Win32NT ? "python" : "python3", "-u -")
			{
				UseShellExecute = false,
				CreateNoWindow = true,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				StandardOutputEncoding = Encoding.UTF8,
				StandardErrorEncoding = Encoding.UTF8
			};
			startInfo.EnvironmentVariables["PYTHONIOENCODING"] = "utf-8";
			process = Process.Start(startInfo);
			process.ErrorDataReceived += (sender, e) =>
			{
				if (e.Data != null)
				{
					lock (errors)
					{
						errors.AppendLine(e.Data);
					}
				}
			};
			process.BeginErrorReadLine();
			process.StandardInput.Write(string.Format(driver, JsonConvert.ToString(((PythonGeneratorOptions)options).Script ?? "None", '"', StringEscapeHandling.EscapeNonAscii)));
			process.StandardInput.Close();
		}
	}
}
