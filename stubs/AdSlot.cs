// Helper of the three ad stand-ins, not any ad service's code: one advert, ready once the network is
// initialised, fetched or loaded, until showing it prints "ad: <network and kind>" and uses it up.
internal class AdSlot
{
    public bool ready;
    readonly string kind;

    public AdSlot(string kind) { this.kind = kind; }
    public void Show()
    {
        if (ready) System.Console.WriteLine("ad: " + kind);
        ready = false;
    }
}
