/*
 * Callback carrying a success flag, an Error, an item id and an Actions value.
 */
using System;

namespace Welderex
{
	public delegate void Action(bool success, Error error, String itemID , Actions action);
}
