/*
 * A description attribute whose text depends only on the barcode type given to it: Code39 yields
 * "111" and every other type "222".
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace QLabelSDK
{
	[AttributeUsage(AttributeTargets.All)]
	internal class _Description : DescriptionAttribute
	{
		private bool _updated = false;
		private BarCodeType bt;
		internal _Description(string description, BarCodeType bt)
			: base(description) { this.bt = bt; }

		public override string Description
		{
			get
			{
				switch (bt)
				{
					case BarCodeType.Code39:
						return "111";
					default:
						return "222";
				}
			}
		}
	}
}
