/*
 * Holds one product's id and price fields as strings, filled by mapping a JSON product list.
 */
using UnityEngine;

namespace Selrifen.SelrifenSDK
{
    public class ProductJsonObject {

    	public string productId;
    	public string price;
    	public string price_amount_micros;
    	public string price_currency_code;

    }
}
