// Stand-in for the platform billing SDK (a payment service, which can't be had here): no payment is ever taken, every order answers unpaid.
using System;

public static class PaySdk
{
    // Set only by a test's own call; nothing in a run or a setting changes it.
    public static bool answerPaidForTest;

    // Pays for an order: onResult(paid).
    public static void Pay(string productId, string orderId, Action<bool> onResult)
    {
        if (onResult != null) onResult(answerPaidForTest);
    }
}
