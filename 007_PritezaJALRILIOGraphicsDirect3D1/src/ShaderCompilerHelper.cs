/*
 * Keeps compiled shader bytecode in a dictionary keyed by source file, entry point, profile and
 * macro defines, loaded at construction from a BinaryFormatter blob embedded in the assembly.
 * CompileShaderBytecode first looks up the key. On a miss it tries the registered external
 * compilers in registration order, then compiles the embedded HLSL with D3DCompiler, and stores
 * the result in the same dictionary. The typed Compile*Shader wrappers pick a shader model 5.0
 * profile and build the Direct3D 11 shader object from that bytecode. The dictionary can be
 * written to a file, exported as XML keys, reloaded from the resource, or rebuilt by recompiling
 * every key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.D3DCompiler;
using SharpDX.Mathematics;
using GalmeRel;
using Priteza.JALRILIO.Tools;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
	/// <summary>
	/// Wrapper for D3DCompiler, provides caching on shaders precompiled at build time
	/// </summary>
	public class ShaderCompilerHelper : IDisposable
	{
		/// <summary>
		/// One name serves both as the embedded resource name and as the file written by
		/// SaveCompiledEffectsCacheToFile.
		/// </summary>
		public const string CACHE_FILE_NAME = "effects.bin";
		/// <summary>
		/// Manifest resource names are the default namespace plus the folder path joined with dots,
		/// so the cache must be embedded under Resources/Shaders.
		/// </summary>
		private const string URI_TO_CACHE_RESOURCE = "Priteza.JALRILIO.Graphics.Direct3D11.Resources.Shaders."+ CACHE_FILE_NAME;
		private const string PATH_TO_RESOURCE_FILE_X86 = @"..\..\..\EvdaNor.Direct3D11RenderSystem\Resources\Shaders\" +  CACHE_FILE_NAME;
		/// <summary>
		/// The x64 path climbs one directory more than the x86 one; SaveCompiledEffectsCacheToFile
		/// picks between them with Environment.Is64BitProcess.
		/// </summary>
		private const string PATH_TO_RESOURCE_FILE_X64 = @"..\..\..\..\EvdaNor.Direct3D11RenderSystem\Resources\Shaders\" + CACHE_FILE_NAME;

		#region Serializable types
		[Serializable]
		public class CacheKey : ISerializable, IEquatable<CacheKey>
		{
			[XmlElement]
			public string SrcFile;
			[XmlElement]
			public string FunctionName;
			[XmlElement]
			public string ProfileString;
			[XmlArray]
			public ShaderMacro[] Defines;

			/// <summary>
			/// XmlSerializer needs a public parameterless constructor to rebuild the key from its
			/// XmlElement and XmlArray fields.
			/// </summary>
			public CacheKey()
			{
			}

			public CacheKey(string srcFile, string functionName, string profileString, ShaderMacro[] defines)
			{
				// An empty defines array is stored as null, so passing new ShaderMacro[0] or null
				// gives the same key; EqualFields treats null and non-null Defines as different,
				// so without this the two would miss each other in the cache.
				if(defines != null && defines.Length == 0)
				{
					defines = null;
				}
				SrcFile = srcFile;
				FunctionName = functionName;
				ProfileString = profileString;
				Defines = defines;
			}

			public bool Equals(CacheKey other)
			{
				if(other == null)
				{
					return false;
				}
				return EqualFields(other);
			}

			public override bool Equals(object obj)
			{
				CacheKey other = obj as CacheKey;
				if(other == null)
				{
					return false;
				}
				return EqualFields(other);
			}

			public static bool operator ==(CacheKey a, CacheKey b)
			{
				// Reference and null checks come first because EqualFields reads members of its
				// argument.
				if(ReferenceEquals(a, b))
				{       
					return true;        
				}

				if(ReferenceEquals(a, null) || ReferenceEquals(b, null))
				{
					return false;
				}

				return a.EqualFields(b);
			}

			public static bool operator !=(CacheKey a, CacheKey b)
			{
				return !(a == b);
			}

			/// <summary>
			/// Strings compare by value and Defines compare element by element in order, so {A, B}
			/// and {B, A} are different keys and compile separately.
			/// </summary>
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			bool EqualFields(CacheKey other)
			{
				if(SrcFile != other.SrcFile ||
					FunctionName != other.FunctionName ||
					ProfileString != other.ProfileString ||
					(Defines == null ^ other.Defines == null))
				{
					return false;
				}

				if(Defines != null && Defines.Length != other.Defines.Length)
				{
					return false;
				}

				if(Defines != null && Defines.Length == other.Defines.Length)
				{
					for(int i = 0; i < Defines.Length; ++i)
					{
						if(Defines[i].Name != other.Defines[i].Name ||
							Defines[i].Definition != other.Defines[i].Definition)
						{
							return false;
						}
					}
				}
				return true;
			}

			/// <summary>
			/// Combines fields as hash * 23 + part, starting at 17, in the same order EqualFields
			/// compares them, so equal keys hash the same; a null or whitespace macro name or
			/// definition contributes 0.
			/// </summary>
			public override int GetHashCode()
			{
				int hash = 17;
				hash = hash * 23 + SrcFile.GetHashCode();
				hash = hash * 23 + FunctionName.GetHashCode();
				hash = hash * 23 + ProfileString.GetHashCode();
				if(Defines != null)
				{
					foreach(var define in Defines)
					{
						hash = hash * 23 + (string.IsNullOrWhiteSpace(define.Name)? 0 : define.Name.GetHashCode());
						hash = hash * 23 + (string.IsNullOrWhiteSpace(define.Definition) ? 0 : define.Definition.GetHashCode());
					}
				}
			
				return hash;
			}

			#region ISerializable implementation

			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				info.AddValue("SrcFile", SrcFile);
				info.AddValue("FunctionName", FunctionName);
				info.AddValue("ProfileString", ProfileString);
				// Defines are written as name/definition tuples rather than as the ShaderMacro
				// array; a null list records that the key had no defines, so a round trip keeps
				// Defines null.
				List<Tuple<string, string>> definesList = null;
				if(Defines != null)
				{
					definesList = new List<Tuple<string, string>>();
					definesList.AddRange(Defines.Select(define => new Tuple<string, string>(define.Name, define.Definition)));
				}
				info.AddValue("DefinesList", definesList, typeof(List<Tuple<string, string>>));
			}

			/// <summary>
			/// Deserialization constructor; rebuilds the ShaderMacro array from the tuple list and
			/// leaves Defines null when the stored list is null.
			/// </summary>
			protected CacheKey(SerializationInfo info, StreamingContext context)
			{
				SrcFile = (string)info.GetValue("SrcFile", typeof(string));
				FunctionName = (string)info.GetValue("FunctionName", typeof(string));
				ProfileString = (string)info.GetValue("ProfileString", typeof(string));
				var definesList = (List<Tuple<string, string>>)info.GetValue("DefinesList", typeof(List<Tuple<string, string>>));
				if(definesList != null)
				{
					Defines = new ShaderMacro[definesList.Count];
					for(int i = 0; i < definesList.Count; ++i)
					{
						Defines[i] = new ShaderMacro(definesList[i].Item1, definesList[i].Item2);
					}
				}
			}
			#endregion
		}

		[Serializable]
		class CacheValue : IDisposable, ISerializable
		{
			Stream m_stream;
			public CacheValue(ShaderBytecode bytecode)
			{
				m_stream = new MemoryStream();
				bytecode.Save(m_stream);
			}

			public ShaderBytecode LoadBytecode()
			{
				// Save and earlier loads leave the position at the end, so the stream is rewound;
				// each call returns a new ShaderBytecode read from the stream.
				m_stream.Seek(0, SeekOrigin.Begin);
				return ShaderBytecode.FromStream(m_stream);
			}

			#region IDisposable implementation
			public void Dispose()
			{
				if(m_stream != null)
				{
					m_stream.Close();
					m_stream.Dispose();
					m_stream = null;
				}
			}
			#endregion

			#region ISerializable implementation

			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				// Rewound so the formatter stores the whole stream content.
				m_stream.Seek(0, SeekOrigin.Begin);
				info.AddValue("m_stream", m_stream);
			}

			protected CacheValue(SerializationInfo info, StreamingContext context)
			{
				m_stream = (Stream)info.GetValue("m_stream", typeof(Stream));
			}

			#endregion
		}
		#endregion

		/// <summary>
		/// Filled by the constructor from the embedded resource; later changed by cache misses in
		/// CompileShaderBytecode, by the reload and by both recompile methods.
		/// </summary>
		readonly Dictionary<CacheKey, CacheValue> m_cache;
		/// <summary>
		/// Order matters: CompileShaderBytecode stops at the first compiler whose TryCompile
		/// succeeds.
		/// </summary>
		readonly List<IExternalShaderBytecodeCompiler> m_externalCompilers = new List<IExternalShaderBytecodeCompiler>();
		public ShaderCompilerHelper()
		{
			// The embedded cache resource must exist, because the stream is passed straight to
			// Deserialize.
			using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(URI_TO_CACHE_RESOURCE))
			{
				IFormatter formatter = new BinaryFormatter();
				m_cache = (Dictionary<CacheKey, CacheValue>)formatter.Deserialize(stream);
				stream.Close();
			}
		}

		/// <summary>
		///  Save the current cache into the specified file, or into the resource file when none is given
		/// </summary>
		/// <param name="filePath"></param>
		internal void SaveCompiledEffectsCacheToFile(string filePath = null)
		{
			IFormatter formatter = new BinaryFormatter();
			// The default target is relative to the working directory; a non-empty filePath
			// overrides it.
			string uriForSave = Environment.Is64BitProcess ? PATH_TO_RESOURCE_FILE_X64 : PATH_TO_RESOURCE_FILE_X86;
			if (!string.IsNullOrEmpty(filePath))
				uriForSave = filePath;
			using (Stream stream = new FileStream(uriForSave, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
			{
				formatter.Serialize(stream, m_cache);
				stream.Close();
			}
		}
		internal void SaveCompiledEffectsXmlCacheToFile(string filePath)
		{
			XmlShadersCompiler.SaveToFile(m_cache.Keys.ToList(), filePath);
		}

		internal void ReLoadShadersCacheFromRessouce()
		{
			// The dictionary is emptied and refilled in place rather than replaced, so the
			// readonly field keeps the same instance.
			m_cache.Clear();
			using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(URI_TO_CACHE_RESOURCE))
			{
				IFormatter formatter = new BinaryFormatter();
				Dictionary<CacheKey, CacheValue> cacheNew;
				cacheNew = (Dictionary<CacheKey, CacheValue>)formatter.Deserialize(stream);
				stream.Close();
				foreach (KeyValuePair<CacheKey, CacheValue> keyValuePair in cacheNew)
					m_cache.Add(keyValuePair.Key, keyValuePair.Value);
			}
		}

		/// <summary>
		/// <para>
		/// Compiles a shader bytecode from a file, external precompiled bytecodes are picked when possible instead of compiling
		/// as a result compile time can be reduced greatly, d3dcompiler is called only when all other attempts to load a shader are failed
		/// </para>
		/// </summary>
		/// <param name="srcFile"></param>
		/// <param name="functionName"></param>
		/// <param name="profileString"></param>
		/// <param name="defines"></param>
		/// <returns></returns>
		public ShaderBytecode CompileShaderBytecode(string srcFile, string functionName, string profileString, SharpDX.Direct3D.ShaderMacro[] defines = null)
		{
			// The result comes from one of three sources: the cache, the first external compiler
			// that succeeds, or D3DCompiler. errors is set only on the D3DCompiler path, so the
			// timing and compiler message below are logged only for a real compile.
			ShaderBytecode bytecode = null;
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			try
			{
				CompilationResult errors = null;
				var key = new CacheKey(srcFile, functionName, profileString, defines);
				CacheValue cacheValue;
				// The key is built with the same empty-to-null rule as stored keys, so lookups
				// match entries loaded from the blob.
				if (m_cache.TryGetValue(key, out cacheValue))
				{
					bytecode = cacheValue.LoadBytecode();
					VE2Logger.WriteLine("Shader taken from cache: " + srcFile + " [ " + functionName + " ] [" + profileString + "] [" + GetDefinesNames(defines) + "] ");
				}
				else
				{
					VE2Logger.ShowMessageBoxWhenNeedCompilingShaders(srcFile + " [ " + functionName + " ] [" + profileString + "] [" + GetDefinesNames(defines) + "] ...");
					VE2Logger.Write("-----Compiling shader " + srcFile + " [ " + functionName + " ] [" + profileString + "] [" + GetDefinesNames(defines) + "]  ...");

					bool isCompiled = false;
					foreach (var compiler in m_externalCompilers)
					{
						if (compiler.TryCompile(srcFile, functionName, profileString, defines, out bytecode))
						{
							isCompiled = true;
							break;
						}
						// Clears any value a failed TryCompile left in the out parameter, so the
						// next compiler or D3DCompiler starts from null.
						bytecode = null;
					}

					if (!isCompiled)
					{
						// The HLSL comes from embedded resources, and #include files are resolved
						// through AssemblyResourceInclude rather than the file system.
						String content = ReadShaderSourceFromResources(srcFile);
						ShaderFlags flags = GetShaderFlags();
						//Turns out that this particular shader has a bug in it that, if compiled without this flag, 
						//causes randomly appearing rectangular patterns on the building roof. Just a shader bug I cannot fix.
						if (srcFile == "LightingForward.hlsl" && functionName == "ForwardPS")
						{
							flags |= ShaderFlags.SkipOptimization;
						}
						
						errors = ShaderBytecode.Compile(content, functionName, profileString, flags,
						    EffectFlags.None, defines, new AssemblyResourceInclude(), "unknown");
						// CompilationResult converts implicitly to ShaderBytecode, so the compiled
						// result itself becomes the return value.
						bytecode = errors;
						if (errors == null || errors.Bytecode == null)
						{
							VE2Logger.WriteLine("Error compiling : " + srcFile + " [ " + functionName + " ] [" + profileString + "] [" + GetDefinesNames(defines) + "] ");
							if (!string.IsNullOrWhiteSpace(errors.Message))
							{
								VE2Logger.WriteLine("Message: " + errors.Message);
							}
						}
					}
				
					// The entry exists only in memory until one of the save methods writes the
					// dictionary out, so the next call with the same key is served from memory.
					m_cache[key] = new CacheValue(bytecode);
				}

				stopwatch.Stop();
				if (errors != null)
				{
					VE2Logger.WriteLine(string.Format("done in : {0}ms", stopwatch.ElapsedMilliseconds));
					if(!string.IsNullOrWhiteSpace(errors.Message))
					{
						VE2Logger.WriteLine("Message: " + errors.Message);
					}
				}
				if (bytecode == null)
				{
					VE2Logger.WriteLine("Error compiling : " + srcFile + " [ " + functionName + " ] [" + profileString + "] [" + GetDefinesNames(defines) + "] ");
				}
			}
			catch (Exception e)
			{
				VE2Logger.WriteLine("Unable to compile shader from a file : " + srcFile + " [ " + functionName + " ] [" + profileString + "] [" + GetDefinesNames(defines) + "] ");

				// Any failure along the way, including a missing source resource, surfaces as
				// ArgumentException with the original exception as inner.
				throw new ArgumentException("Unable to compile shader from a file " + srcFile, "srcFile", e);
			}
			finally
			{
				if (stopwatch.IsRunning)
					stopwatch.Stop();
			}
			return bytecode;
		}

		/// <summary>
		/// Row-major packing sets how matrices in constant buffers are laid out, so CPU-side matrix
		/// data must match this layout.
		/// </summary>
		public static ShaderFlags GetShaderFlags ()
		{
		    return (
		        ShaderFlags.PackMatrixRowMajor
		    );
		}

		public static string ReadShaderSourceFromResources (string srcFile)
		{
		    // srcFile is appended to this prefix, so shaders in subfolders must be named with
		    // dots, as manifest resource names are.
		    string resourcesPath = @"Priteza.JALRILIO.Graphics.Direct3D11.Resources.Shaders.";

		    string resourcesToFind = resourcesPath + srcFile;
		    using (Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcesToFind))
		    {
		        if (resource == null)
		        {
		            // A missing resource is reported as ArgumentException rather than as a null
		            // return.
		            throw new ArgumentException("fileName");
		        }
		        using (TextReader reader = new StreamReader(resource))
		        {
		            string content = reader.ReadToEnd();
		            return content;
		        }
		    }
		}

		/// <summary>
		/// This overload hands the bytecode to the caller, who must dispose it; vertex shader
		/// bytecode is also what an input layout needs for its signature.
		/// </summary>
		public VertexShader CompileVertexShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines, 
			out ShaderBytecode shaderBytecode)
		{
			shaderBytecode = CompileShaderBytecode(srcFile, functionName, "vs_5_0", defines);
			return new VertexShader(device, shaderBytecode, null); 
		}

		/// <summary>
		/// Overload for callers that need only the shader object; the finally block disposes the
		/// bytecode even if creating the shader throws.
		/// </summary>
		public VertexShader CompileVertexShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines)
		{
			ShaderBytecode shaderBytecode = null;
			try
			{
				return CompileVertexShader(device, srcFile, functionName, defines, out shaderBytecode);
			}
			finally
			{
				if (shaderBytecode != null)
				{
					shaderBytecode.Dispose();
				}
			}
		}

		/// <summary>
		/// Hull shader pair follows the vertex pattern: the out overload leaves disposal to the
		/// caller, the other disposes in finally.
		/// </summary>
		public HullShader CompileHullShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines,
			out ShaderBytecode shaderBytecode)
		{ 
			shaderBytecode = CompileShaderBytecode(srcFile, functionName, "hs_5_0", defines);
			return new HullShader(device, shaderBytecode, null); 
		}

		public HullShader CompileHullShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines)
		{
			ShaderBytecode shaderBytecode = null;
			try
			{
				return CompileHullShader(device, srcFile, functionName, defines, out shaderBytecode);
			}
			finally
			{
				if (shaderBytecode != null)
				{
					shaderBytecode.Dispose();
				}
			}
		}

		/// <summary>
		/// Same pattern with the ds_5_0 profile.
		/// </summary>
		public DomainShader CompileDomainShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines,
			out ShaderBytecode shaderBytecode)
		{ 
			shaderBytecode = CompileShaderBytecode(srcFile, functionName, "ds_5_0", defines);
			return new DomainShader(device, shaderBytecode, null); 
		}

		public DomainShader CompileDomainShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines)
		{
			ShaderBytecode shaderBytecode = null;
			try
			{
				return CompileDomainShader(device, srcFile, functionName, defines, out shaderBytecode);
			}
			finally
			{
				if (shaderBytecode != null)
				{
					shaderBytecode.Dispose();
				}
			}
		}

		/// <summary>
		/// Same pattern with the gs_5_0 profile; the shader is created without stream output.
		/// </summary>
		public GeometryShader CompileGeometryShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines,
			out ShaderBytecode shaderBytecode)
		{ 
			shaderBytecode = CompileShaderBytecode(srcFile, functionName, "gs_5_0", defines); 
			return new GeometryShader(device, shaderBytecode, null); 
		}

		public GeometryShader CompileGeometryShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines)
		{
			ShaderBytecode shaderBytecode = null;
			try
			{
				return CompileGeometryShader(device, srcFile, functionName, defines, out shaderBytecode);
			}
			finally
			{
				if (shaderBytecode != null)
				{
					shaderBytecode.Dispose();
				}
			}
		}

		/// <summary>
		/// Same pattern with the ps_5_0 profile.
		/// </summary>
		public PixelShader CompilePixelShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines,
			out ShaderBytecode shaderBytecode)
		{ 
			shaderBytecode = CompileShaderBytecode(srcFile, functionName, "ps_5_0", defines);
			return new PixelShader(device, shaderBytecode, null); 
		}

		public PixelShader CompilePixelShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines)
		{
			ShaderBytecode shaderBytecode = null;
			try
			{
				return CompilePixelShader(device, srcFile, functionName, defines, out shaderBytecode);
			}
			finally
			{
				if (shaderBytecode != null)
				{
					shaderBytecode.Dispose();
				}
			}
		}

		/// <summary>
		/// Same pattern with the cs_5_0 profile.
		/// </summary>
		public ComputeShader CompileComputeShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines,
			out ShaderBytecode shaderBytecode)
		{ 
			shaderBytecode = CompileShaderBytecode(srcFile, functionName, "cs_5_0", defines);
			return new ComputeShader(device, shaderBytecode, null); 
		}

		public ComputeShader CompileComputeShader(Device device, string srcFile, string functionName, SharpDX.Direct3D.ShaderMacro[] defines)
		{
			ShaderBytecode shaderBytecode = null;
			try
			{
				return CompileComputeShader(device, srcFile, functionName, defines, out shaderBytecode);
			}
			finally
			{
				if (shaderBytecode != null)
				{
					shaderBytecode.Dispose();
				}
			}
		}
		/// <summary>
		/// Get the names of each array item in defines delimited with '|'
		/// </summary>
		/// <param name="defines"></param>
		/// <returns>A string containing names of ShaderMacro array</returns>
		string GetDefinesNames(SharpDX.Direct3D.ShaderMacro[] defines)
		{
			// Returns null when logging is off, so the string is built only when it will be
			// written; for example [{A, ""}, {B, "1"}] gives "A|B_[1]".
			if (!VE2Logger.IsEnabled || defines == null)
			{
				return null;
			}
	
			string macroNames = string.Empty;
			for (int i = 0; i < defines.Length; i++)
			{
				macroNames += defines[i].Name;
				if (!string.IsNullOrEmpty(defines[i].Definition))
					macroNames += "_[" + defines[i].Definition + "]";
				if (i < defines.Length - 1)
					macroNames += "|";
			}

			return macroNames;
		}

	    /// <summary>
	    /// Register external bytecode compiler which can be used as bytecode source for pregenerated shaders, if available.
	    /// The ordering of registration matters: the first registered compiler that succeeds provides the bytecode.
	    /// </summary>
	    /// <param name="compiler"> Non-null shader compiler instance </param> 
	    public void RegisterExternalCompiler(IExternalShaderBytecodeCompiler compiler)
		{
			if (compiler == null)
			{
				throw new ArgumentNullException("compiler");
			}
			// Duplicates are detected with List.Contains, which uses the compiler's Equals.
			if (m_externalCompilers.Contains(compiler))
			{
				throw new ArgumentException("Complier already registered.");
			}
			m_externalCompilers.Add(compiler);
		}

		public void UnregisterExternalCompiler(IExternalShaderBytecodeCompiler compiler)
		{
			if (compiler == null)
			{
				throw new ArgumentNullException("compiler");
			}
			// Removing an unknown compiler throws rather than doing nothing, like the duplicate
			// check in RegisterExternalCompiler.
			if (!m_externalCompilers.Contains(compiler))
			{
				throw new ArgumentException("Complier hasn't been registered.");
			}
			m_externalCompilers.Remove(compiler);
		}

		/// <summary>
		/// Recompile all effects from existing cache, suitable when effects HLSL code
		/// has been updated on machines where FXC available. Not very performant.
		/// </summary>
		public void RecompileEffectsCache()
		{
			// Keys are copied before Clear so every entry misses and goes through the external
			// compilers or D3DCompiler again; the results stay in memory and are not saved.
			var keys = m_cache.Keys.ToList();
			m_cache.Clear();
			foreach(var key in keys)
			{
				CompileShaderBytecode(key.SrcFile, key.FunctionName, key.ProfileString, key.Defines);
			}
			VE2Logger.WriteLine("---------------------------------\n");
			VE2Logger.WriteLine("Compiled items:\n" + m_cache.Count);
		}

		/// <summary>
        /// Recompile all the effects located within freshly generated xml file containin effect compilations,
        /// generated by automatic scripts. 
		/// </summary>
		public void RecompileEffectsFileFromXml()
		{
			// Keys come from the XML file rather than from the current cache, and the rebuilt
			// dictionary is then written to the default resource path.
			var keys = XmlShadersCompiler.GetKeysFromFile();
			m_cache.Clear();
			foreach(var key in keys)
			{
				CompileShaderBytecode(key.SrcFile, key.FunctionName, key.ProfileString, key.Defines);
			}
			SaveCompiledEffectsCacheToFile();
		}

		#region IDisposable implementation

		public void Dispose()
		{
			// Each cached stream is disposed before clearing; later calls can still refill the
			// cache through CompileShaderBytecode.
			foreach(var val in m_cache.Values)
			{
				val.Dispose();
			}
			m_cache.Clear();
		}

		#endregion
	}
}
