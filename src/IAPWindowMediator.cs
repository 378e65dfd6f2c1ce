/*
 * Mediates the purchase window: registering subscribes to the purchase-completed signal, which
 * closes the view, and stamps the save with today's date.
 */
using System;
using BI.Strange;

public class IAPWindowMediator : BIMediator<IAPWindow>
{
	[Inject]
	public IAPTransactionCompletedSignal transactionCompletedSignal { get; set; }

	[Inject]
	public IPlayerSave playerSave { get; set; }

	public override void OnRegister()
	{
		transactionCompletedSignal.AddListener(OnTransactionCompleted);
		// Year times 1000 plus day of year; days stay under 1000, so later dates give larger
		// numbers.
		playerSave.lastIAPWindowShown = DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;
	}

	private void OnTransactionCompleted()
	{
		view.Close();
	}

	public override void OnRemove()
	{
		transactionCompletedSignal.RemoveListener(OnTransactionCompleted);
	}
}
