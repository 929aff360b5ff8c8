// Namespaces that the flight and run-end scripts name in usings and use nothing from.
namespace com.ootii.Messages
{
}
