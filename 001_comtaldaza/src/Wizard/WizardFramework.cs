/*
 * Declares the delegate signature for handlers that receive a sender and CollectionEventArgs when
 * a collection changes.
 */
namespace com.taldaza.Wizard
{
    public delegate void CollectionChangedEventHandler(object sender, CollectionEventArgs e) ;
}
