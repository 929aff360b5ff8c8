/*
 * Declares a message that reports its event name as a string.
 */
namespace LanleFen {
	public interface IMessage {
		string GetEvent();
	}
}
