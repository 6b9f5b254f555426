/*
 * Shows Mono heap and total memory use each frame in the Text component on t, as used over
 * reserved kilobytes with percentages.
 */
using UnityEngine;

public class debugView : MonoBehaviour {
	public GameObject t;
	void Start () {
	}
	void Update () {
		uint usedSize = Profiler.GetMonoUsedSize ();
		uint monoHeapSize = Profiler.GetMonoHeapSize ();
		uint totalAllocatedMemory = Profiler.GetTotalAllocatedMemory ();
		uint totalReservedMemory = Profiler.GetTotalReservedMemory ();
		// Sizes use integer division by 1024, so 1536 bytes shows as 1 kb; percentages use
		// doubles.
		string str = string.Format ("mono:{0}/{1} kb({2:f1}%)\ntotal:{3}/{4} kb({5:f1}%)\n",
		                            usedSize / 1024, monoHeapSize / 1024, 100.0 * usedSize / monoHeapSize,
		                            totalAllocatedMemory / 1024, totalReservedMemory / 1024, 100.0 * totalAllocatedMemory / totalReservedMemory);
		t.GetComponent<UnityEngine.UI.Text>().text = str;
	}
}
