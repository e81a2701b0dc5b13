using UnityEngine;

public class PipeSystem : MonoBehaviour {

	public Pipe[] pipes;

	public Pipe SetupFirstPipe () {
		for (int i = 0; i < pipes.Length; i++) {
			pipes[i].Generate ();
		}
		return pipes[0];
	}

	// The passed pipe is generated anew and goes behind the others.
	public Pipe SetupNextPipe () {
		Pipe passed = pipes[0];
		for (int i = 1; i < pipes.Length; i++) {
			pipes[i - 1] = pipes[i];
		}
		passed.Generate ();
		pipes[pipes.Length - 1] = passed;
		return pipes[0];
	}
}
