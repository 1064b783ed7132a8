/*
 * Keeps a stack of close callbacks for open popups, so the back or Escape input closes the top one
 * first. Register pushes a callback, and Remove pops it only when it is on top. Clear and
 * BackSpaceRemove invoke callbacks that are expected to call Remove themselves. In the town scene
 * (build index 4), the Characters object is hidden while any popup is registered and shown again
 * when the stack empties. CanZoom holds the value from the latest registration and is reset to
 * true by Clear or MakeEmpty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using VELROVIK;

/******************************************************************
 * 
 * Register와 Remove의 동일 범위에 있어야함
 * (Update 함수의 시작과 종료 안에서 사용하는 것을 목적으로 만들어짐)
 * 
 * 
 *****************************************************************/
public class ESCWindowCloser
{
    public static bool CanZoom = false;
    public delegate void OnEscKeyDown();

    public static readonly Stack<OnEscKeyDown> PopStack = new Stack<OnEscKeyDown>();
    private const string ROOT_VIEW_NAME_PREFIX = "rootview_";
    private const string MBOX_NAME_PREFIX = "mbox_";
    private const int TOWN_SCENE_BUILD_INDEX = 4;

    public static void Register(GameObject obj, OnEscKeyDown arg_Next, bool arg_CanZoom = false)
    {
        if (PopStack.Count == 0)
        {
            // The first entry must be a root view or a message box. Any other object is only
            // activated, is not tracked, and leaves CanZoom unchanged.
            if (obj.name.Contains(ROOT_VIEW_NAME_PREFIX) || obj.name.Contains(MBOX_NAME_PREFIX))
            {
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == TOWN_SCENE_BUILD_INDEX)
                {
                    ObjectFinder.Seek(GameObject.Find("Objects"), "Characters").SetActive(false);
                }
                PopStack.Push(arg_Next);
            }
            else
            {
                obj.SetActive(true);
                return;
            }
        }
        else if (!PopStack.Contains(arg_Next))
        {
            // A callback already anywhere in the stack is not pushed again.
            PopStack.Push(arg_Next);
        }
        Debug.Log("@ push PopStack.Count = " + PopStack.Count);
        CanZoom = arg_CanZoom;
    }

    //아이폰의 백스페이스 처리
    public static void BackSpaceRemove()
    {
        if (PopStack.Count != 0)
        {
            // Runs the top callback without popping it, relying on that callback to call Remove.
            OnEscKeyDown eskd = PopStack.Peek();
            eskd();
        }
        else
        {
            StartNaverWidget();
            Clear();
        }
    }

    private static void StartNaverWidget()
    {
    }


    // 있는 것만 제거
    public static void Remove(OnEscKeyDown arg_Next)
    {        
        if (PopStack.Count != 0)
        {
            var current = PopStack.Peek();
            Debug.Log(current + " / " + (current == arg_Next));
            // Pops only when the given callback is on top; otherwise the stack is left unchanged.
            if (current == arg_Next)
            {
                PopStack.Pop();
                Debug.Log("@ remove PopStack.Count = " + PopStack.Count);
            }

            // Closing the last popup in the town scene shows the characters again.
            if (PopStack.Count == 0)
            {
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == TOWN_SCENE_BUILD_INDEX)
                {
                    ObjectFinder.Seek(GameObject.Find("Objects"), "Characters").SetActive(true);
                }
            }
        }
        else
        {
            StartNaverWidget();
            Clear();
        }


    }

    public static void Clear()
    {
        // The loop ends only when the callbacks shrink the stack, so each one must remove itself
        // through Remove, because Peek never changes the count.
        while (PopStack.Count > 0)
        {
            OnEscKeyDown eskd = PopStack.Peek();
            eskd();
        }

        PopStack.Clear();

        CanZoom = true;

        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);


        //타운뷰에서의 서브메뉴 정상화 처리
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == TOWN_SCENE_BUILD_INDEX)
        {
            ObjectFinder.Seek(GameObject.Find("Objects"), "Characters").SetActive(true);

            GameObject menuBar = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar");
            // When the town popup-menu group sits at local zero, the menu bar is flagged as open
            // with tweening off.
            if (ObjectFinder.Seek(menuBar, "view_UserTown", "[group_center]", "[group_popup_menu]").transform.localPosition == Vector3.zero)
            {
                Debug.Log("Submenu Init");
                rootview_MenuBar script_MenuBar = menuBar.GetComponent<rootview_MenuBar>();
                script_MenuBar.m_TweenFlag = false;
                script_MenuBar.m_subMenuOpend = true;
            }
        }

    }

    public static bool NothingPopedUp()
    {
        return PopStack.Count == 0;
    }

    public static void MakeEmpty()
    {
        // Empties the stack without invoking any callback and without touching Characters or the
        // collider.
        CanZoom = true;
        PopStack.Clear();
    }

    public static int PopupCount()
    {
        return PopStack.Count;
    }
}
