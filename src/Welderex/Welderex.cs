/*
 * An error code with its message, and three currency kinds numbered from one.
 */
using UnityEngine;
namespace Welderex
{
	public struct Error
	{
		public int Id;
		public string Message;
	}

	public enum Currency
	{
		MainCurrency = 1,
		SecondaryCurrency = 2,
		RealMoney = 3
	}
}
