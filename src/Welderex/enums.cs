/*
 * File types, logical operators numbered from zero, and error codes: purchase errors 1100 and
 * 1102, receipt errors 200 and 201.
 */
using UnityEngine;

namespace Welderex
{
	public enum AMAZON_FILE_TYPES
	{
		Image = 1,
		TEXT = 2
	}

	public enum COMPLEX_OPERATORS
	{
		AND = 0,
		OR = 1,
		NOT = 2
	}

	public enum Errors
	{
		PurchaseNotApproved = 1100,
		PurchaseCancelled = 1102,
		IapActionReceiptNotValid = 200,
		IapActionReceiptReceiptAlreadyExists = 201
	}
}
