/*
 * Declares the version, revision, branch and build strings that the C# and native sides each
 * report.
 */
namespace RalneVan
{
	public interface IVersionInfo
	{
		string Version { get; }
		string Revision { get; }
		string Branch { get; }
		string Build { get; }
	}
}
