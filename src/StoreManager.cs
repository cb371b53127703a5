using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class StoreProduct
{
	private string _id = string.Empty;
	private string _title = string.Empty;
	private string _description = string.Empty;
	private string _price = string.Empty;

	public StoreProduct(string id, string title = "", string description = "", string price = "")
	{
		_id = id;
		_title = title;
		_description = description;
		_price = price;
    }

	public string id { get { return _id; }}

	public string title { get { return _title; }}

	public string description { get { return _description; }}

	public string price { get { return _price; }}
}

public class StoreManager : MonoBehaviour
{
	#region - Bridge methods.
	private static void _BuyProduct(string identifier)
	{
		#if UNITY_ANDROID
		GoogleIAB.purchaseProduct(identifier);
		#endif
	}

	private static string _GetProductDescription(string identifier)
	{
		return string.Empty;
	}

	private static string _GetProductTitle(string identifier)
	{
		return string.Empty;
	}

	private static string _GetProductPrice(string identifier)
	{
		return string.Empty;
	}

	private static void _UpdateProductList(string[] idList, int lenght)
	{ 
		#if UNITY_ANDROID
		GoogleIAB.queryInventory(idList);
		#endif
	}

	private static bool _IsProductAvailable(string idProduct)
	{
		return true;
	}
	#endregion

	private static StoreManager _instance = null;
	private ShopUIManager _observer = null;

	public string GoogleIABKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	public string[] PackagesId;
    public int[] Gems;
	public int[] PowerUps;
	public int[] Upgrades;
	public bool[] Skins;

	public static StoreManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (StoreManager)FindObjectOfType(typeof(StoreManager));
			}

			if (_instance == null)
			{
				GameObject singleton = new GameObject("StoreManager");
				_instance = (StoreManager)singleton.AddComponent(typeof(StoreManager));
				Debug.Log("Could not locate an StoreManager object.\n StoreManager was Generated Automaticly.");
			}

			return _instance;
		}
	}

	public static bool ThereIsAnActiveInstance()
	{
		return _instance != null && _instance.gameObject != null;
	}

	private void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this.gameObject);

            #if UNITY_ANDROID
			GoogleIAB.init(GoogleIABKey);
			productToConsume = new List<string>();
			productToConsumeDirectory = Application.persistentDataPath + "/save";
			productToConsumeFileName = "/productToConsume.txt";
			#endif
		}
		else if (_instance != this)
		{
			Destroy(this.gameObject);
		}
	}

	#region - Android.
	private List<string> productToConsume;
	private string productToConsumeDirectory;
	private string productToConsumeFileName;

	void OnEnable()
	{
        #if UNITY_ANDROID
        // Listen to all billing events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		LoadProductToConsume();
		ConsumeProductOfList();
		#endif
	}

	void OnDisable()
	{
        #if UNITY_ANDROID
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

		SaveProductToConsume();
		#endif
	}
	#endregion

	#region - Products list of the store.
	private List<StoreProduct> productList = new List<StoreProduct>();
	#endregion

	public void RegisterObserver(ShopUIManager observer)
	{
		_observer = observer;
	}

	public void UnRegisterObserver()
	{
		_observer = null;
	}

	public void UpdateProductList()
	{
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			#if UNITY_ANDROID
			_UpdateProductList(PackagesId, PackagesId.Length);
			#elif UNITY_IPHONE
			_UpdateProductList(PackagesId, PackagesId.Length);
            #endif
		}
		else
		{
			if(_observer != null)
			{
				 _observer.ProductListUpdated();
            }
        }
    }

	public void BuyProduct(string code)
	{
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
            #if UNITY_ANDROID
			_BuyProduct(code);
			#elif UNITY_IPHONE
			_BuyProduct(code);
			#endif
		}
		else
		{
			TransactionCompleted(code);
		}
	}

	public string GetProductPrice(string code)
	{
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
            #if UNITY_ANDROID
			return _GetProductPrice(code);
			#elif UNITY_IPHONE
			return _GetProductPrice(code);
			#endif
		}

		return "T10â‚¬";
	}

	public string GetProductTitle(string code)
	{
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
            #if UNITY_ANDROID
			return _GetProductTitle(code);
			#elif UNITY_IPHONE
			return _GetProductTitle(code);
			#endif
		}

		return "Test title";
	}

	public string GetProductDescription(string code)
	{
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
            #if UNITY_ANDROID
			return _GetProductDescription(code);
			#elif UNITY_IPHONE
			return _GetProductDescription(code);
			#endif
		}

		return "Test description";
	}

	public List<StoreProduct> GetProductList()
	{
		return productList;
	}

	private void SaveProductToConsume()
	{
		Debug.Log("StoreManager.LoadProductToConsume");

		if (!Directory.Exists(productToConsumeDirectory))
		{
			Directory.CreateDirectory(productToConsumeDirectory);
		}

		if (productToConsume.Count > 0)
		{
			StreamWriter wr = new StreamWriter(productToConsumeDirectory + productToConsumeFileName);

			foreach (string codeProduct in productToConsume)
			{
				Debug.Log("StoreManager.LoadProductToConsume - Write: " + codeProduct);
				wr.WriteLine(codeProduct);
			}

			wr.Flush();
			wr.Close();
		}
		else
		{
			System.IO.File.WriteAllText(productToConsumeDirectory + productToConsumeFileName, string.Empty);
		}
	}

	private void LoadProductToConsume()
	{
		Debug.Log("StoreManager.LoadProductToConsume");

		productToConsume.Clear();

		if (Directory.Exists(productToConsumeDirectory))
		{
			string line;
			StreamReader r = new StreamReader(productToConsumeDirectory + productToConsumeFileName);

			line = r.ReadLine();

			while (line != null)
			{
				line = line.Trim();

				if (line != string.Empty)
				{
					if (!productToConsume.Contains(line))
					{
						Debug.Log("StoreManager.LoadProductToConsume - Add: " + line);

						productToConsume.Add(line);
					}
				}

				line = r.ReadLine();
			}

			r.Close();
		}
	}

	private void ConsumeProductOfList()
	{
		Debug.Log("StoreManager.ConsumeProductOfList");

		if (productToConsume.Count > 0)
		{
			AndroidConsumeProduct(productToConsume[0]);
		}
	}

	private void AndroidConsumeProduct(string code)
	{
		if (code.Trim() != string.Empty)
		{
			Debug.Log("StoreManager.AndroidConsumeProduct - Code: " + code);
			GoogleIAB.consumeProduct(code);
		}
	}

	// --- EVENTS MESSAGES --- \\
	public void FailedTransaction(string code)
	{
		Debug.Log("StoreManager.FailedTransaction - ERROR! Failed transaction: " + code);

		if(_observer != null)
		{
			_observer.FailedTransaction(code);
		}
	}

	public void TransactionCancelled(string code)
	{
		Debug.Log("StoreManager.TransactionCancelled - User cancelled the transaction.");

		if(_observer != null)
		{
			_observer.TransactionCancelled(code);
		}
	}

	public void TransactionCompleted(string code)
	{
		Debug.Log("StoreManager.TransactionCompleted - Transactio completed: " + code);

		if(_observer != null)
		{
			_observer.TransactionCompleted(code);
		}
	}

	public void TransactionCompletedNotification(string code)
	{
		Debug.Log("StoreManager.TransactionCompletedNotification - Transactio completed: " + code);

		if(_observer != null)
		{
			_observer.TransactionCompletedNotification(code);
		}
	}

	public void ProductListUpdated()
	{
		Debug.Log("StoreManager.ProductListUpdated - Product list updated");

		if(_observer != null)
		{
			_observer.ProductListUpdated();
		}
	}

	public void ProductListUpdateFailed(string code)
	{
		Debug.Log("StoreManager.ProductListUpdateFailed - ERROR! Product list update failed: " + code);

		if(_observer != null)
		{
			_observer.ProductListUpdateFailed();
		}
	}

	public void InAppPurchasingDisabled(string code)
	{
		Debug.Log("StoreManager.InAppPurchasingDisabled - In-App purchasing disabled");

		if(_observer != null)
		{
			_observer.InAppPurchasingDisabled(code);
		}
	}

	// --- ANDROID DELEGATES METHODS \\
    #region - Android methods.
	void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
    }

	void billingNotSupportedEvent(string error)
	{
		Debug.Log("billingNotSupportedEvent: " + error);
		InAppPurchasingDisabled(error);
	}

	private static bool AlwaysTrue(StoreProduct obj)
	{
		return true;
	}

	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log("queryInventorySucceededEvent");

		productList.RemoveAll(AlwaysTrue);

		foreach (GoogleSkuInfo p in skus)
		{
			productList.Add(new StoreProduct(p.productId, p.title, p.description, p.price));
			Debug.Log("StoreManager.GetProductList - Product list updated: " + p.productId);
		}

		productList.Sort(SortPackagesPredicate);

		ProductListUpdated();
		LoadProductToConsume();
	}

	private static int SortPackagesPredicate(StoreProduct objA, StoreProduct objB)
    {
		int indexA = Array.IndexOf(instance.PackagesId, objA.id);
		int indexB = Array.IndexOf(instance.PackagesId, objB.id);
		return indexA - indexB;
    }

	void queryInventoryFailedEvent(string error)
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
		ProductListUpdateFailed(error);
	}

	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		Debug.Log("purchaseCompleteAwaitingVerificationEvent");
	}

	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("purchaseSucceededEvent: " + purchase.productId);

		if (!productToConsume.Contains(purchase.productId))
		{
			productToConsume.Add(purchase.productId);
		}

		SaveProductToConsume();

		AndroidConsumeProduct(purchase.productId);
		TransactionCompleted(purchase.productId);
	}

	void purchaseFailedEvent(string error)
	{
		Debug.Log("purchaseFailedEvent: " + error);
		FailedTransaction(error);
	}

	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase.productId);

		productToConsume.Remove(purchase.productId);

		SaveProductToConsume();

		TransactionCompletedNotification(purchase.productId);
		ConsumeProductOfList();
	}

	void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
	#endregion
}
