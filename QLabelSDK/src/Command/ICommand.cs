namespace QLabelSDK.Command
{
	/// <summary>
	/// An edit on the label that can be done and undone.
	/// </summary>
	public interface ICommand
	{
		void Execute();
		void UnExecute();
	}
}
