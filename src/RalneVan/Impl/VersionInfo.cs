using System;

namespace RalneVan.Impl
{
	public class VersionInfo : IVersionInfo
	{
		public VersionInfo(string version, string revision, string branch, string build)
		{
			Version = version;
			Revision = revision;
			Branch = branch;
			Build = build;
		}

		public string Version { get; private set; }
		public string Revision { get; private set; }
		public string Branch { get; private set; }
		public string Build { get; private set; }

		public override string ToString()
		{
			return Version + " (" + Branch + ", revision " + Revision + ", build " + Build + ")";
		}
	}

	/// <summary>
	/// Marks a class with the version of the code it belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class VersionInfoAttribute : Attribute
	{
		private readonly VersionInfo _info;

		public VersionInfoAttribute(string version, string revision, string branch, string build)
		{
			_info = new VersionInfo(version, revision, branch, build);
		}

		public static IVersionInfo Instance(Type type)
		{
			var attribute = (VersionInfoAttribute) GetCustomAttribute(type, typeof(VersionInfoAttribute));
			return attribute == null ? null : attribute._info;
		}
	}

	public static class VersionUtils
	{
		/// <summary>
		/// Null when both sides have the same version, else a message naming both.
		/// </summary>
		public static string Check(IVersionInfo csharp, IVersionInfo native)
		{
			if (csharp.Version == native.Version)
				return null;
			return "Version mismatch: C# " + csharp + ", native " + native;
		}
	}
}
