/*
 * Exposes the list of live shop pages and a coroutine-based Initialize step.
 */
using System.Collections;
using System.Collections.Generic;

public interface IShopDataController
{
  List<ShopPageData> LiveShopPages { get; }

  IEnumerator Initialize();
}
