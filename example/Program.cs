// The host program: starts the key-check stand-in on this machine, builds the scene, runs the
// engine's frames and reads a player's commands from standard input.
using System;
using UnityEngine;

public static class Program
{
    const string Help = @"命令：
  show                      显示当前界面的文字和按钮
  press 路径                点击按钮（路径在 Canvas/Gen 下，如 OriginPanel/back/NewGame；
                            同名的第n个写作 名字#n，如 EmployeeUI/Mask/EmployeeUIPanel/EmployeePanel/Steat#2）
  type 路径 文字            在输入框输入文字
  toggle 路径 on|off        切换开关
  slide 路径 数值           拖动滑条
  call 物体 方法 [参数...]  调用场景按钮连着的方法，如 call gameManage ChangeToOriginState
  wait 秒数                 让时间走一会儿
  scene roletool            换到角色形象编辑器
  scene roleimage           换到游戏里的角色形象编辑器（RoleImageControl，带按钮音效）
  help / quit";

    public static void Main(string[] args)
    {
        // Logging is on only if "--log" appears among the arguments, in any position.
        EngineHost.LogToConsole = Array.IndexOf(args, "--log") >= 0;
        // Disposing the server closes it when the loop ends, whether by quit or by end of input.
        using (KeyCheckServer server = new KeyCheckServer())
        {
            GameScene.Build(server.Link);
            // The scene gets one second of frames before its first listing, as it does after each
            // acting command.
            GameScene.Run(1f);
            Console.WriteLine(Help);
            Console.Write(GameScene.Show());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // The split stops at three parts, so everything after the path stays in words[2]:
                // typed text keeps its spaces, and call gets its method and arguments there.
                string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words[0] == "quit")
                {
                    break;
                }
                try
                {
                    Command(words);
                }
                catch (Exception e)
                {
                    // When there is an inner exception, its message is shown instead of the outer
                    // one.
                    Console.WriteLine("! " + (e.InnerException ?? e).Message);
                }
                // Errors the engine caught in scripts during this command are printed, then
                // cleared so each is reported only once.
                foreach (Exception e in EngineHost.ScriptErrors)
                {
                    Console.WriteLine("! 脚本错误：" + e.Message);
                }
                EngineHost.ScriptErrors.Clear();
            }
        }
    }

    static void Command(string[] words)
    {
        // show, scene, wait and help return early; press, type, toggle, slide and call fall
        // through to the extra second of frames and the "ok" line.
        switch (words[0])
        {
            case "show":
                Console.Write(GameScene.Show());
                return;
            case "press":
                GameScene.Press(words[1]);
                break;
            case "type":
                GameScene.Type(words[1], words.Length > 2 ? words[2] : string.Empty);
                break;
            case "toggle":
                // Any word other than "on" turns the toggle off.
                GameScene.Toggle(words[1], words[2] == "on");
                break;
            case "slide":
                GameScene.Slide(words[1], float.Parse(words[2]));
                break;
            case "call":
                // words[2] starts with the method name; if it holds no space, the call gets no
                // arguments.
                GameScene.Call(words[1], words[2].Split(' ')[0], words[2].Split(' ').Length > 1 ? words[2].Substring(words[2].IndexOf(' ') + 1).Split(' ') : new string[0]);
                break;
            case "scene":
                EngineHost.Reset();
                // Logging stays off after a scene change, even if "--log" was given.
                EngineHost.LogToConsole = false;
                if (words[1] == "roleimage")
                {
                    GameScene.BuildRoleImage();
                }
                else
                {
                    // Any scene name other than roleimage builds the role tool.
                    GameScene.BuildRoleTool();
                }
                GameScene.Run(1f);
                Console.Write(GameScene.Show());
                return;
            case "wait":
                GameScene.Run(float.Parse(words[1]));
                return;
            default:
                Console.WriteLine(Help);
                return;
        }
        GameScene.Run(1f);
        Console.WriteLine("ok");
    }
}
