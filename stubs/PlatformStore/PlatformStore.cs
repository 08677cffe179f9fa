// Stand-in for the platform's store (the app store or Steam): there is no billing here. Every
// purchase answers unpaid, unless a test's own call has set Pays, and the products have no price.
using System;
using System.Collections.Generic;

public static class PlatformStore
{
	public class Product
	{
		public string Id;
		public float Price;
		public string Currency;
	}

	public static bool Pays;
	static int _transactions;

	public static List<Product> GetProducts(string[] productIds)
	{
		List<Product> products = new List<Product>();
		foreach (string id in productIds)
		{
			products.Add(new Product { Id = id, Price = 0, Currency = string.Empty });
		}
		return products;
	}

	public static void Buy(string productId, Action<string, string, bool> finished)
	{
		finished(productId, Pays ? "T" + (++_transactions) : null, Pays);
	}
}
