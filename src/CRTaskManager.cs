/*
 * Tracks the player's tasks in the static allTask, keyed by task id, and remembers the main task,
 * which is the one whose configured taskType is 1. A full task-list packet fills allTask and then
 * checks the guide stage. A single-task packet adds, updates or removes a task; a task in state 3
 * is removed and opens a follow-up UI chosen by its id. Listeners get a "TaskChange" broadcast
 * only when that event has an entry in Messenger.eventTable.
 */
using UnityEngine;
using System.Collections.Generic;
using VALDENOR.Car;
using VALDENOR.Car.Protocol;

public class CRTaskManager : MonoBehaviour 
{
	public static CRTaskManager instance;
	public static uint mainTaskid = 0;
	
	public static Dictionary<uint, Msg.Task> allTask = new Dictionary<uint, Msg.Task> ();
	
	public class TaskStage
	{
		public uint taskid;
		public int tasknum;
		public int taskstage;
	}


	private void Awake()
	{
		if ( instance != null )
		{
			Debuger.LogError( this.GetType().ToString() + " more than one! at GameObject:" + this.gameObject );
		}
		instance = this; 
	}


	private void Start()
	{
		NetworkMgr.instance.AddDelegatePacketProc( PacketProc );
	}
	
	private void OnDestroy()
	{
		if ( NetworkMgr.instance )
			NetworkMgr.instance.DelDelegatePacketProc( PacketProc );
	}

	//指引系统使用  OK
	public bool checkGuideByMainTask( uint taskID )
	{
		// True only when the id is the main task, is still held, and has state 1.
		if (taskID == mainTaskid && allTask.ContainsKey(taskID) && allTask [taskID].State == 1)
		{ 
			return true;
		}
		
		return false;
	}
	
	protected virtual void PacketProc( int id, System.IO.Stream body )
	{
		switch ( ( Msg.MsgId )id )
		{		
				//现在这个只有主线任务
		case Msg.MsgId.ID_AnsTaskData:
		{
			Msg.AnsTaskData ata = new Msg.AnsTaskData ();
			Msg.AnsTaskData.Deserialize( body, ata );
			// Entries are overwritten without clearing; if several tasks have taskType 1, the last
			// one in the packet becomes the main task.
			for ( int i = 0; i < ata.Tasks.Count; i ++ )
			{			
				uint tid = ata.Tasks[i].Id;
				allTask[ tid ] = ata.Tasks[i];		
				// The config lookup throws for a task id that is missing from cfg_allTask.
				if ( CRConfigManager.cfg_allTask[tid].taskType == 1 )
				{
					mainTaskid = tid;
				}
        	}
			CheckTaskStage();
			break;
		}	
		//一般是主线任务只有一个  ,其他可能有多个任务
		case Msg.MsgId.ID_Task:
		{
			Msg.Task msgTask = new Msg.Task ();
			Msg.Task.Deserialize ( body, msgTask );
			if ( allTask.ContainsKey( msgTask.Id ) )//主线任务已经接了
			{			
				if ( CRConfigManager.cfg_allTask [ msgTask.Id ].taskType == 1 )
				{
					mainTaskid = msgTask.Id;
				}
				//新任务的状态 3 领取奖励时--需要从任务列表中删除掉 已完成任务 2
				if ( msgTask.State == 3 )
				{
					allTask.Remove( msgTask.Id );		
					if(msgTask.Id == 100001)
						CRUIManager.instance.Show2DUI("UI_CarFocus");
					
					else if(msgTask.Id == 100002)
						CRUIManager.instance.Show2DUI("UI_NoticeT");
					
					else if(msgTask.Id == 100003 || msgTask.Id == 100005)
					{
						if(CRUIManager.isUIShow("UI_newCarMap"))
							CRUIManager.getUI("UI_newCarMap").showGuide();
					}
					
					else if(msgTask.Id == 100004)
						CRUIManager.instance.Show2DUI("UI_NoticeL");
					
					else if(msgTask.Id == 100006)
						CRUIManager.instance.Show2DUI("UI_Focus");
					
					else if(msgTask.Id == 100007)
						CRUIManager.instance.Show2DUI("UI_NoticeM");
				}
				else
				{
					if(msgTask.State == 2)
					{
						UI_carMain.instance.SetTaskPoint();
					}
						
					allTask[ msgTask.Id ] = msgTask;				 
					UI_HintMsg.instance.TaskFinish(msgTask.Id);
					
				}
			}
			else
			{				
				allTask[ msgTask.Id ] = msgTask;			
				// A new task is marked as main from the packet's own Type field, while known tasks
				// are checked against config.
				if ( allTask[ msgTask.Id ].Type == 1 )
				{
					mainTaskid = msgTask.Id;
				}
			}
				
			if(Messenger.eventTable.ContainsKey("TaskChange"))
			{
				Messenger.Broadcast("TaskChange");
			}
			break;
		}
		}
	}

	public void CheckTaskStage()
	{
		uint mainTaskId = 0;
		// The last type-1 key found wins. When none exists mainTaskId stays 0, the check below
		// fails, and allTask is not read.
		foreach ( uint tt in allTask.Keys )
					{
						if ( CRConfigManager.cfg_allTask[ tt ].taskType == 1 )
						{
							mainTaskId = tt;
						}
					}
		
		if (mainTaskId ==100001 && allTask[mainTaskId].State ==2 ) 
		{
			CRGuideManger.instance.GuideShow(2041);		
		}
	}

}
