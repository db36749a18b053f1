/// <summary>
/// One task function at a time: ChangeTask replaces it, ExecTask calls it.
/// </summary>
public class Task {
	
	public delegate void TaskFunc();
	
	private TaskFunc task;
	
	public void ChangeTask(TaskFunc func){
		task = func;
	}
	
	public void ExecTask(){
		if(task != null) task();
	}
}
