// The tool names the namespace Core.LoggerHandler in a using but takes nothing from it; it is
// declared here so that the using resolves.
namespace Core.LoggerHandler
{
}
