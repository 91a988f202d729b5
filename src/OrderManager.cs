/*
 * Queues customer orders in groups and hands out the first group of a given type, removing it.
 * Initialize must run before Add or FindGroup.
 */
using System.Collections.Generic;

/// <summary>
/// お客様の注文の受付
/// 注文はグループ単位で並び、一つのグループは一人だけが受け持つ
/// </summary>
public class OrderManager {

	private List<List<Order>> grouplist;

	public void Initialize() {
		grouplist = new List<List<Order>>();
	}

	//注文一つで一グループ
	public void Add(Order order) {
		grouplist.Add(new List<Order>{ order });
	}

	//まとめた注文で一グループ(呼び出し側はリストを使い回すのでコピー)
	public void Add(List<Order> orders) {
		grouplist.Add(new List<Order>(orders));
	}

	//そのタイプの最初のグループを取り出す、なければ空
	public List<Order> FindGroup(SkillTypes type) {
		// A group's type is judged by its first order only.
		List<Order> group = grouplist.Find((obj) => { return obj[0].order == type; });
		// An empty list instead of null, so callers can iterate the result without checking.
		if(group == null) { return new List<Order>(); }
		grouplist.Remove(group);
		return group;
	}
}
