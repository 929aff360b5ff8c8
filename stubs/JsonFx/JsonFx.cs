// Stand-in for the JsonFx JSON package.
namespace JsonFx.Json
{
}
