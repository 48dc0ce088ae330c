/*
 * Static handlers for the edit screen's dialog buttons, each taking the calling menu only to play
 * its sound effect, which is skipped when it is null. Back and Fix pause the action and the mix
 * sound and raise the input-blocking layer at the given Z. Exit, Save and NoSave stop the mix
 * sound and sound effects, unpause the BGM and action and drop the block, and Save then writes
 * MixModeParam to file.
 */
using UnityEngine;

/// <summary>
/// エディットフレームのボタン処理
/// </summary>
public class EditButtonProc {

    /// <summary>
    /// 戻るボタン
    /// </summary>
    /// <param name="baseClass">カレントクラス</param>
    /// <param name="z">退避用Z座標</param>
    public static void ButtonBack(MenuBase baseClass, float z) {
        ActionManager.pause = true;
        MixModeSound.instance.pause(true);
        if(baseClass) {
            baseClass.playCancelSE();
        }
        // The z argument sets the depth of the blocking layer; among these handlers Exit, NoExit,
        // Save and NoSave are the ones that clear the pause and the block again.
        BlockAllIcon.Instance.EnableBlock(z);
    }

    /// <summary>
    /// 確定ボタン
    /// </summary>
    /// <param name="baseClass">カレントクラス</param>
    /// <param name="z">退避用Z座標</param>
    public static void ButtonFix(MenuBase baseClass, float z) {
        ActionManager.pause = true;
        MixModeSound.instance.pause(true);
        if(baseClass) {
            baseClass.playDecideSE();
        }
        BlockAllIcon.Instance.EnableBlock(z);
    }

    /// <summary>
    /// 終了ボタン
    /// </summary>
    /// <param name="baseClass">カレントクラス</param>
    public static void ButtonExit(MenuBase baseClass) {
        Sound.Instance.pauseBgm(false);
        MixModeSound.instance.stop();
        Sound.Instance.stopSe();
        if(baseClass) {
            baseClass.playDecideSE();
        }
        ActionManager.pause = false;
        BlockAllIcon.Instance.DenableBlock();
    }
    
    /// <summary>
    /// いいえボタン
    /// </summary>
    /// <param name="baseClass">カレントクラス</param>
    public static void ButtonNoExit(MenuBase baseClass) {
        if(baseClass) {
            baseClass.playCancelSE();
        }
        ActionManager.pause = false;
        // Declining to exit resumes the mix sound only when the current phase is the action phase,
        // leaving it paused otherwise.
        if( ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.Action ) {
            MixModeSound.instance.pause(false);
        }
        BlockAllIcon.Instance.DenableBlock();
    }

    /// <summary>
    /// 保存ボタン
    /// </summary>
    /// <param name="baseClass">カレントクラス</param>
    public static void ButtonSave(MenuBase baseClass) {
        Sound.Instance.stopSe();
        Sound.Instance.pauseBgm(false);
        MixModeSound.instance.stop();
        ActionManager.pause = false;
        BlockAllIcon.Instance.DenableBlock();

        if(baseClass) {
            baseClass.playDecideSE();
        }
        // 保存
        MixModeParam.instance.saveFileData();
    }
    
    /// <summary>
    /// 未保存ボタン
    /// </summary>
    /// <param name="baseClass">カレントクラス</param>
    public static void ButtonNoSave(MenuBase baseClass) {
        Sound.Instance.stopSe();
        Sound.Instance.pauseBgm(false);
        MixModeSound.instance.stop();
        ActionManager.pause = false;
        BlockAllIcon.Instance.DenableBlock();

        if(baseClass) {
            baseClass.playDecideSE();
        }
    }
}
