/*
 * Counts checkloading calls since enable and reports a network error from the twentieth on.
 */
using UnityEngine;

public class checkTimeLoading : MonoBehaviour {
	int timeLoading;
		void OnEnable(){
			timeLoading = 0;
		}
		void checkloading() {
			timeLoading ++;
			if(timeLoading >= 20){
				ControlPanelRank.Instance.networkError();
			}
		}
}
