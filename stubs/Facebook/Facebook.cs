// Stand-in for the Facebook SDK (a sign-in service): nobody is ever logged in.
namespace Facebook.Unity
{
}
