/*
 * Finds a shortest four-direction path on a fixed grid built from the blocks strings, where '*'
 * cells are walls and spaces are open. The constructor turns each ' ' or '*' character into an
 * AStarNode stored row by row in maze. Search marks the goal, seeds the open list with the start
 * and calls nextStep repeatedly until it returns a list. Each nextStep takes the open node with
 * the lowest estimated total cost, relaxes its four neighbours, and rebuilds the path through prev
 * links once the goal is taken. Node state is kept on the shared maze nodes, so Search clears it
 * before returning a result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#pragma warning disable 0414

[Serializable]
public class AStar
{

    /// <summary>
    /// One grid cell: fs and gs start at int.MaxValue to mean unreached, and done, prev and the
    /// costs are per-search state that Search clears afterwards.
    /// </summary>
    [Serializable]
    private class AStarNode
    {
        /// <summary>
        /// ノードの x座標
        /// </summary>
        public int x;

        /// <summary>
        /// ノードの y 座標
        /// </summary>
        public int y;

        /// <summary>
        /// ゴールまでの推定距離
        /// </summary>
        public int fs;

        /// <summary>
        /// スタートから現在のノードまでの距離
        /// </summary>
        public int gs;

        /// <summary>
        /// 計算が終了しているかのフラグ
        /// </summary>
        public bool done;

        /// <summary>
        /// 計算が終わったあとに逆流ができるように、
        /// 直前のノードを動的に格納しながら計算を進める
        /// </summary>
        public AStarNode prev;

        /// <summary>
        /// このノードが壁かどうか
        /// </summary>
        public bool isWall;

        /// <summary>
        /// このノードがゴールかどうか
        /// </summary>
        public bool isGoal;

        public AStarNode(int xx, int yy, bool isWall)
        {
            x = xx;
            y = yy;
            this.isWall = isWall;
            fs = gs = int.MaxValue;
            done = false;
            prev = null;
        }
    }


    /// <summary>
    /// 今回は下、右、上、左 で計算するので dx,dy の配列は常に4要素で固定
    /// 斜めの4方向を加えたいなら dx,dy の配列に要素を追加すれば良い
    /// </summary>
    private int[] dx = new int[] { 0, 1, 0, -1 };
    /// <summary>
    /// Index i pairs dx[i] with dy[i]. The order decides the order in which neighbours join open,
    /// which matters only for ties, because a later open entry must be strictly cheaper to replace
    /// an earlier one.
    /// </summary>
    private int[] dy = new int[] { 1, 0, -1, 0 };
  
    /// <summary>
    /// 迷路
    /// </summary>
    private List<AStarNode> maze;

    /// <summary>
    /// なんでもかんでもopenしているから、closeっていう表現が正しいのかいまいちよく分からない
    /// </summary>
    private List<AStarNode> open;

    /// <summary>
    /// ゴール地点
    /// </summary>
    private Vector3 goal;

    /// <summary>
    /// 迷路の幅
    /// </summary>
    private int W;

    /// <summary>
    /// 迷路の高さ
    /// </summary>
    private int H;

  



    string[] blocks = {

							  "                         ",
							  " ********                ",
							  " ********                ",
		                      " ********                ",
                              " ********   *************",
		                      " ********   **           ",
        		              " *****      **           ",
		                      " *****      **  *    *   ",
		                      " *****      **  *    *   ",
		                      " *****               *   ",
		                      " ******                  ",
		                      " ******                  ",
		                      " ******     ***          ",
		                      " *****      ***          ",
		                      " *****      *** *    *   ",
		                      " *****      *** *    *   ",
		                      " ******     *** *    *   ",
		                      " ******     ***          ",
		                      " ******     *************",
		                      " *****      ******    ***",
		                      " *****                   ",
		                      " *****                   ",
		                      " *****                   ",
		                      " *****       ************",
		                      " *****       ************",
		                      " *****       ************",
		                      " *****       ************",
		                      " ********                ",
		                      " ********                ",
		                      " ********                ",
		                      " ************************",


		};

  

    public AStar()
    {

        // W comes from the first row and H from the row count. maze is filled with W*H null slots
        // first so CreateAStarNode can assign by index instead of appending.
        W = blocks[0].Length;
        H = blocks.Length;
		maze = new List<AStarNode> ();

		for (int i = 0; i < W*H; i++) {
			maze.Add(null);
		}
		
		for (int y = 0; y < H; ++y) {
			for (int x = 0; x < W; ++x) {
				CreateAStarNode(x, y);
			} 
		} 
    }

	public void CheckTest(){
	}

	private void CreateAStarNode(int xx , int yy ){
		// Reads column xx of row yy; only ' ' and '*' produce a node, and any other character
		// leaves the slot null.
		char c = blocks[yy].ToCharArray()[xx];
		switch( c){
		case ' ':
			maze[getMazeIndex(xx,yy)] = new AStarNode( xx, yy, false);
			break;
		case '*':
			maze[getMazeIndex(xx,yy)] = new AStarNode( xx, yy, true);
			break;
		}
	}

	private int getMazeIndex( int xx , int yy){
		// Row-major index: with W = 25, cell (3, 2) maps to 2*25+3 = 53.
		return yy*W+xx;
	}

    private void SetBlocks(int xx, int yy, bool block)
    {
		// Replaces the node outright, so any per-search state on the old node is discarded.
		maze[getMazeIndex(xx,yy)] = new AStarNode(xx, yy, block);
    }

    /// <summary>
    /// A*のメインの計算スクリプト
    /// </summary>
    public List<Vector3> Search(Vector3 st, Vector3 gl)
    {
		// The int cast truncates, so 2.9 becomes 2. x is checked against W explicitly, while y is
		// only bounded through the flat index range.
		int stPos = getMazeIndex((int)st.x, (int)st.y);
		int glPos = getMazeIndex((int)gl.x, (int)gl.y);

		// An out-of-range start or goal returns an empty list without touching any node state.
		if ((int)st.x < 0 || W <= (int)st.x || stPos < 0 || maze.Count <= stPos) {
			return new List<Vector3>();
		}

		if ((int)gl.x < 0 || W <= (int)gl.x || glPos < 0 || maze.Count <= glPos) {
			return new List<Vector3>();
		}


        AStarNode stNode         = maze[stPos];
        stNode.gs = 0;
        // The start's f equals its heuristic because its gs is 0.
        stNode.fs = stNode.gs + hs(stNode);
        goal      = gl;

        // maze から位置情報を取得し、ゴール地点であることを示すフラグを true にする。
        maze[getMazeIndex((int)goal.x, (int)goal.y)].isGoal = true;     

        open = new List<AStarNode>();
        open.Add(stNode);               // open の最初の要素として開始位置を代入する

        List<Vector3> ret = null;
        // nextStep returns null while work remains, an empty list when open runs dry (no path), or
        // the finished path; either non-null result ends the loop.
        while (true)
        {
            ret = nextStep();       // ゴールまでの距離を計算する。ゴールまで計算したデータが返されたら while を抜ける。
            if (ret != null)
            {
				// Clears the goal flag and each node's search state so the next Search on this
				// instance starts fresh.
				maze[getMazeIndex((int)goal.x, (int)goal.y)].isGoal = false;
				maze.ForEach( obj=>{ 
					obj.done = false;
					obj.prev = null;
		 			obj.fs = int.MaxValue;
		 			obj.gs = int.MaxValue;
				});
                return ret;
            }
        }
    }


    private int hs(AStarNode node)
    {
        // Manhattan distance to the goal: node (1,4) with goal (3,1) gives 2+3 = 5. With four
        // unit-cost moves it never overestimates.
        return Mathf.Abs(node.x - (int)goal.x) + Mathf.Abs(node.y - (int)goal.y);
    }

    private List<Vector3> nextStep()
    {
        // Linear scan of open: done nodes are skipped, and on equal fs the earlier entry wins
        // because the test is strictly less-than.
        int min = int.MaxValue;
        AStarNode more = null;

        // offset が stack に格納されているもののうち、 done が false かつ最小値のもの を more に格納する。
        for (int i = 0; i < open.Count; ++i)
        {
            AStarNode n = open[i];
            if (n.done)
            {
                continue;
            }

            if (n.fs < min)
            {
                min = n.fs;
                more = n;
            }
        }

        if (more == null)
        {
            // どこにもいけなくなったので計算を終了し、何も返さない
            return new List<Vector3>();

        }

        // Removing the node and marking it done finalises it, so later relaxations skip it.
        open.Remove(more);
        more.done = true;

        if (more.isGoal)
        {
            // この頂点がゴールだったら計算終了
            // 経由した座標たちを返す
            List<Vector3> ret = new List<Vector3>();
            // Walks prev links from the goal back to the start and then reverses them, so the list
            // runs from start to goal inclusive. When start equals goal it holds one point.
            ret.Add(new Vector3(more.x, more.y));
            for (AStarNode mo = more.prev; mo != null; mo = mo.prev)
            {
                ret.Add(new Vector3(mo.x, mo.y));
            }

            ret.Reverse();
            return ret;
        }

        // Neighbours outside the grid, walls and finalised nodes are skipped.
        for (int i = 0; i < dx.Length; i++)
        {
            // マップ外のインデックスだったら次のループへ
            if (more.y + dy[i] < 0 || more.y + dy[i] >= H || more.x+dx[i] < 0 || more.x+dx[i] >= W)
            {
				continue;
            }
            AStarNode node = maze[getMazeIndex(more.x + dx[i], more.y + dy[i])];
			
			// 計算済みか壁だったら次のループへ
            if (node.done || node.isWall)
            {
                continue;
            }

            // hs(node) is fixed for each node, so comparing f values is the same as comparing g.
            // With more.gs 3, the candidate is 4 + h and must beat node's stored fs.
            if (more.gs + 1 + hs(node) < node.fs)
            {
                node.gs = more.gs + 1;
                node.fs = node.gs + hs(node);
                node.prev = more;
                // Find compares references here, so a node already in open is only updated and not
                // added twice.
                if (open.Find(obj => obj.Equals(node)) == null)
                {
                    open.Add(node);
                }
            }
        }

		
        return null;
    }
}
