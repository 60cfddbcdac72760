using System.Collections.Generic;

namespace QLabelSDK.Command
{
	/// <summary>
	/// 粘贴命令
	/// </summary>
	public class PasteCommand : ICommand
	{
		private readonly List<GraphicShape> _graphicsList = null;
		private readonly List<GraphicShape> _toBePasted = null;


		/// <summary>
		/// 私有构造函数
		/// </summary>
		private PasteCommand() { }

		/// <summary>
		/// 构造函数 
		/// </summary>
		/// <param name="graphicsList">要粘贴到的图形链表</param>
		/// <param name="toBePasted">要粘贴的图形链表</param>
		public PasteCommand(List<GraphicShape> graphicsList, List<GraphicShape> toBePasted)
		{
			_graphicsList = graphicsList;
			_toBePasted = toBePasted;
		}

		/// <summary>
		/// 执行命令函数
		/// </summary>
		public void Execute()
		{
			int count = _toBePasted.Count;
			// Walking backwards while inserting at index 0 keeps the pasted shapes in their
			// original order at the front. Each is shifted by 10,10 and selected.
			for (int i = count - 1; i >= 0; i--)
			{
				GraphicShape graph = _toBePasted[i];
				graph.Move(10, 10);
				graph.Selected = true;
				_graphicsList.Insert(0, graph);
			}
		}

		/// <summary>
		/// 撤消命令函数
		/// </summary>
		public void UnExecute()
		{
			int count = _toBePasted.Count;
			for (int i = count - 1; i >= 0; i--)
			{
				// Removes the same instances and takes back the 10,10 shift.
				_graphicsList.Remove(_toBePasted[i]);
				_toBePasted[i].Move(-10, -10);
			}
		}
	}
}
