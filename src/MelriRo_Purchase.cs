/*
 * Fills the base store's public key, product ids and validation delegate for this game, and
 * forwards MelriRo_ITEM values to AM_Purchase as their integer values.
 */
using UnityEngine;

/// <summary>
/// Game-specific layer over AM_Purchase: provides the product id list and the MelriRo_ITEM-typed
/// helpers.
/// </summary>
public class MelriRo_Purchase : AM_Purchase {
    public MelriRo_Purchase() {
    }
    /// <summary>
    /// A request that the base class refuses with any error other than OK is answered at once with
    /// false and -1, so the caller is told even when no purchase starts.
    /// </summary>
    public static void BuyItem( MelriRo_ITEM item, System.Action<bool,int> callback ) {
        if( AM_Purchase.BuyItem((int)item, callback) != AM_BUY_ERROR.OK ) {
            callback.Invoke( false, -1 );
        }
    }
    private static System.Action<bool> _restoreCallback    = null;
	public static AM_BUY_ERROR Restore( System.Action<bool> callback ) {
        return AM_BUY_ERROR.CANT_MAKE_PAYMENTS;
	}
    static System.Action<bool>  _buyCallback;
    public static AM_INIT_ERROR Init( System.Action<object, System.Action<bool>> validationPurchase ) {
        // Returns NOT_SUPPORTED before setting the public key, product list or validation delegate
        // when the platform has no coin shop.
        if( !MelriRo_Platform.isShopCoins ) {
            return AM_INIT_ERROR.NOT_SUPPORTED;
        }
        _publicKey  = MelriRo_Platform.publicKey;
        // Index in this array is the MelriRo_ITEM value passed to the base class, so the order must
        // match that enum; new products go at the end.
        _items     = new string[22]{
        MelriRo_Platform.prefix + ".gorstkamonet",
        MelriRo_Platform.prefix + ".meshocheksmonetami",
        MelriRo_Platform.prefix + ".gorshoksmonetami",
        MelriRo_Platform.prefix + ".syndyksmonetami",
        MelriRo_Platform.prefix + ".gorasmonetami",
        MelriRo_Platform.prefix + ".donate3",
        MelriRo_Platform.prefix + ".donate5",
        MelriRo_Platform.prefix + ".unlock",
        MelriRo_Platform.prefix + ".secret1",
        MelriRo_Platform.prefix + ".secret2",
        MelriRo_Platform.prefix + ".secret3",
        MelriRo_Platform.prefix + ".partial",///11
        MelriRo_Platform.prefix + ".complete",///12
        MelriRo_Platform.prefix + ".group",///13
        MelriRo_Platform.prefix + ".pack",///14
        MelriRo_Platform.prefix + ".meshochek",///15
        MelriRo_Platform.prefix + ".gorshok",///16
        MelriRo_Platform.prefix + ".syndyk",///17
        MelriRo_Platform.prefix + ".stack",///18
        MelriRo_Platform.prefix + ".pile",///19
        MelriRo_Platform.prefix + ".crate",//20
        MelriRo_Platform.prefix + ".double"//21
        };
        _validationPurchase = validationPurchase;
        // INIT
        return AM_Purchase.Init(delegate(bool res) {
            Debug.Log("MelriRo_Purchase Init result:" + res );
            if( WasBought( MelriRo_ITEM.DOUBLE ) ) {
                Upgrade.doubleCoins = true;
            }
        });
    }
    public static bool WasUpgrade() {
        return AM_Purchase.WasBought( MelriRo_ITEM.UPGRADE );
    }
}
