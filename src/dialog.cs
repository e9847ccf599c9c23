/// <summary>
/// Plays sentences in order, each waiting its duration in seconds before the next is ready.
/// </summary>
public class Dialog {

	private SentenceGeneric[] s;
	
	private long ms = 0;
	
	private int i = 0;
	
	public Dialog(SentenceGeneric[] s, string source) : this(s) {
		this.source = source;
	}
	
	private string source = "<>";

	public Dialog(params SentenceGeneric[] s) {
		this.s = s;
	}
	
	public void reset() {
		ms = 0;
		i = 0;
	}
	
	/// <summary>
	/// Returns a new dialog that starts from the beginning and has the default source.
	/// </summary>
	public Dialog append(SentenceGeneric[] a) {
		SentenceGeneric[] b = new SentenceGeneric[s.Length + a.Length];
		s.CopyTo (b, 0);
		a.CopyTo (b, s.Length);
		return new Dialog (b);
	}
	
	public bool hasNext() {
		return i < s.Length;
	}
	
	// are we over playing the latest sentence?
	public bool isOver() {
		// Throws on an empty sentence array, since s[i-1] is read with i at 0.
		return !hasNext() && UTILS.getMS() - ms > s[i-1].duration*1000;
	}
	
	// are we to play the _next_ sentence now? (whether it's over or not)
	public bool isNextSentenceReady() {
		return i == 0 || UTILS.getMS() - ms > s[i-1].duration*1000;
	}
	
	public SentenceGeneric getNextSentence() {
		ms = UTILS.getMS ();
		// Caller must check hasNext first; the clock is restarted for this sentence.
		return s [i++];
	}
	
	public string getSource() {
		return source;
	}
}
